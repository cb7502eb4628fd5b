/*
 * Scrolls a road segment toward negative z at its own speed while the game runs, and moves it 30
 * units forward once it passes z -30, so it loops. The check runs before the move, so a segment at
 * -30.2 returns to -0.2. It logs its z position every frame.
 */
using UnityEngine;

public class MoveRoad : MonoBehaviour
{

    public float speed = 2f;
    private GameObject gameManager;
    private GameManager managerscript;

    private Vector3 oldPosition;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        managerscript = gameManager.GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.z < -30)
        {
            Debug.Log("reset road position");
            transform.position += new Vector3(0, 0, 30);
        }

        if (!managerscript.stopped)
        {
            transform.position += new Vector3(0, 0, -speed * Time.deltaTime);
        }

        Debug.Log("New posistion: " + transform.position.z);
    }
}
