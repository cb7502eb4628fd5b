/*
 * Starts the music on load and mirrors GameManager.stopped. It stops the audio while the game is
 * stopped and plays it again once the game is running. audioStopped makes Play run once per
 * restart rather than every frame, so the track starts over after each stop.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{

    private GameObject gameManager;

    private GameManager managerscript;

    private AudioSource audioS;

    private bool audioStopped = false;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        managerscript = gameManager.GetComponent<GameManager>();
        audioS = GetComponent<AudioSource>();
        audioS.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if(managerscript.stopped)
        {
            audioS.Stop();
            audioStopped = true;
        }

        
        if(!managerscript.stopped && audioStopped)
        {
            audioS.Play();
            audioStopped = false;
        }
    }
}
