/*
 * Spins a coin about the world Y axis at speed degrees per second and hides its mesh, without
 * destroying the object, when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{

    public float speed = 5;
    public MeshRenderer mesh;


    // Start is called before the first frame update
    void Start()
    {
        mesh = GetComponent<MeshRenderer>();
    }
    void Update()
    {
        transform.Rotate(0, Time.deltaTime * speed, 0, Space.World);
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            mesh.enabled = false;
        }
    }
}
