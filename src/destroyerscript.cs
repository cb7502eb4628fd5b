/*
 * Destroys any object that enters this trigger, whatever its tag.
 */
using UnityEngine;

public class destroyerscript : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
