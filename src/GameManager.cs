/*
 * Holds the shared run state that the other scripts poll: the stopped flag, the speeds for spawned
 * objects, coin and high-score text, and the boost and restart messages. It starts stopped, so the
 * first Space press calls Reset. Reset clears Set-tagged objects, replaces the player at the
 * origin and restores the user speeds. While running, Update spawns a random set at spawnPoint
 * every spawnTime seconds. stop_all, called on a fatal hit, zeroes the speeds and shows the
 * restart prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{  
    private GameObject player;
    private CharacterMovement script;

    /// <summary>
    /// Read by MoveScript for stationary and moving objects. stop_all zeroes these, and Reset
    /// restores them from the UserSetting values.
    /// </summary>
    public float StandSpeed = 1f;
    public float MoveSpeed = 2f;

    public float StandSpeedUserSetting = 1f;
    public float MoveSpeedUserSetting = 2f;

    public AudioSource audioS;

    /// <summary>
    /// Seconds between spawns while running.
    /// </summary>
    public float spawnTime = 5f;

    public bool stopped = true;

    public GameObject set0;
    public GameObject set1;
    public GameObject set2;
    public GameObject set3;
    public GameObject set4;
    public GameObject set5;
    public GameObject set6;
    public GameObject set7;

    public GameObject spring;

    public GameObject spawnPoint;

    /// <summary>
    /// Nine slots: eight obstacle sets plus the spring, any of which Random.Range can pick.
    /// </summary>
    private GameObject[] sets = new GameObject[9];

    public GameObject Player;

    public Text coinInfo;
    public Text jumpInfo;
    public Text resetInfo;

    public int HighScore = 0;


    private float counterTime = 0;
    


    // Start is called before the first frame update
    void Start()
    {
        audioS = GetComponent<AudioSource>();

        sets[0] = set0;
        sets[1] = set1;
        sets[2] = set2;
        sets[3] = set3;
        sets[4] = set4;
        sets[5] = set5;
        sets[6] = set6;
        sets[7] = set7;
        sets[8] = spring;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs even while stopped, and Reset does not clear it. For example, waiting 8
        // seconds before the first Space with spawnTime 5 spawns a set on the first running frame.
        counterTime += Time.deltaTime;

        if(Input.GetKeyDown(KeyCode.Space) && stopped)
        {
            Reset();
        }

        if (!stopped)
        {
            if(counterTime > spawnTime)
            {
                // The integer Random.Range excludes its upper bound, so the index is 0 to 8 and
                // the spring is picked one time in nine.
                int set = Random.Range(0, sets.Length);
                Instantiate(sets[set], spawnPoint.transform.position, sets[set].transform.rotation);
                counterTime = 0;
            }
        }
    }



    public void stop_all()
    {
        resetInfo.text = "Press |Space|";
        StandSpeed = 0;
        MoveSpeed = 0;
        this.stopped = true;
        counterTime = 0;
    }

    public void Reset()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Set");
        foreach (GameObject gameObject in objects)
        {
            Destroy(gameObject);
        }

        // Destroy takes effect at the end of the frame; the fresh player is built from the Player
        // prefab at the origin.
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Instantiate(Player, Vector3.zero, Quaternion.identity);

        StandSpeed = StandSpeedUserSetting;
        MoveSpeed = MoveSpeedUserSetting;

        updateCoins(0);

        resetInfo.text = "";

        this.stopped = false;

    }

    public void updateCoins(int coincounter)
    {
        // For example, updateCoins(3) with HighScore 5 shows "Coins: 3" and "HighScore: 5" on two
        // lines.
        coinInfo.text = "Coins: " + coincounter + "\nHighScore: " + HighScore;
    }

    public void checkHighscore(int score)
    {
        // Only a strictly higher score replaces the stored one.
        if(score > HighScore)
        {
            HighScore = score;
        }
    }

    public void coin_audio()
    {
        audioS.Play();
    }
}
