/*
 * Plays this object's sound only while the game is running and the player is within 80 units along
 * z, and stops it otherwise. The playing flag keeps Play from restarting the clip every frame. The
 * player is looked up once at Start.
 */
using System;
using UnityEngine;

public class TrainSound : MonoBehaviour
{
    private GameObject gameManager;

    private GameManager managerscript;

    private AudioSource audioS;

    private GameObject player;

    private bool playing = false;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
        managerscript = gameManager.GetComponent<GameManager>();
        player = GameObject.FindWithTag("Player");
        audioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the z gap counts; x and y differences are ignored.
        float distance = System.Math.Abs(transform.position.z-player.transform.position.z);
        Debug.Log(distance);

        // At exactly 80, neither branch fires, so the sound keeps its current state.
        if(managerscript.stopped || distance > 80)
        {
            audioS.Stop();
            playing = false;
        }

        if (!managerscript.stopped && !playing && distance < 80)
        {
            audioS.Play();
            playing = true;
        }
    }
}
