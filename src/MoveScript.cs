/*
 * Pushes spawned obstacles, coins and springs toward the player with physics force, scaled from
 * GameManager's MoveSpeed or StandSpeed depending on IsMoving. It also decides what a player touch
 * means. A coin adds to the count and removes itself about boostTime seconds later. A spring
 * grants the jump boost and vanishes at once. Anything else kills the player and stops the game.
 * The player found at Start is the one this object reports to.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{

    private GameObject gameManager;

    private Rigidbody rb;

    private GameManager managerscript;
    private CharacterMovement script;

    private GameObject player;

    private AudioSource audioS;

    public bool IsMoving;
    public bool start_killing;

    public float boostTime = 1f;
    private float counterTime = 0;

    private float speed;
    private float acceleration;

    public bool IsCoin = false;
    public bool IsSpring = false;

    // Start is called before the first frame update
    void Start()
    {
        // Multiplier that turns the manager's speed values into force.
        acceleration = 1000f;

        rb = GetComponent<Rigidbody>();
        gameManager = GameObject.Find("GameManager");
        managerscript = gameManager.GetComponent<GameManager>();
        player = GameObject.FindWithTag("Player");
        script = player.GetComponent<CharacterMovement>();


        if (IsMoving)
        {
            speed = managerscript.MoveSpeed * acceleration;
        }
        else
        {
            speed = managerscript.StandSpeed * acceleration;
        }

        // For example, MoveSpeed 2 gives a speed of 2000, and a 0.02 s step applies -40 along z.
        rb.AddForce(0f, 0f, -speed * Time.deltaTime);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(start_killing)
        {
           // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
           counterTime += Time.deltaTime;
        }


        // With boostTime 1, a collected coin lingers about one second, giving its sound time to
        // play.
        if (counterTime > boostTime)
        {
            Destroy(gameObject);
        }

        if (IsMoving)
        {
            speed = managerscript.MoveSpeed * acceleration;
        }
        else
        {
            speed = managerscript.StandSpeed * acceleration;
        }

        // Stationary objects freeze when the game stops. Moving ones keep their velocity, and
        // after stop_all their added force is zero because MoveSpeed is 0.
        if (managerscript.stopped && !IsMoving)
        {
            rb.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            rb.AddForce(0f, 0f, -speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (IsCoin)
            {
                script.coins++;
                audioS = GetComponent<AudioSource>();
                audioS.Play();
                managerscript.updateCoins(script.coins);
                start_killing = true;
            } else
            {
                if (IsSpring)
                {
                    
                    script.jump_higher = true;
                    managerscript.coin_audio();

                    Destroy(gameObject);
                    
                }
                else
                {
                    if(!IsMoving)
                    {
                        rb.constraints = RigidbodyConstraints.FreezeAll;
                    }
                    else
                    {
                        // This halves the force multiplier for this object only.
                        acceleration /= 2;
                    }

                    
                    // The guard keeps a second hit from replaying the death or checking the score
                    // again. stop_all still runs on every hit.
                    if (!script.killed)
                    {
                        script.kill_him();
                        managerscript.checkHighscore(script.coins);
                    }
                    

                    managerscript.stop_all();
                }
            }
        }
    }
}
