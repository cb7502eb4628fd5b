/*
 * Drives a three-lane runner character from keyboard input. Each frame, key presses set four
 * one-frame swipe flags, and Dodge turns them into a target lane x. Update eases x toward that
 * target and moves the CharacterController, then Jump and Roll change the vertical speed y and the
 * collider shape. Because y persists between frames and Jump and Roll run after Move, their
 * changes take effect on the next frame. A timed spring boost raises jump height and shows text
 * through GameManager. kill_him sets killed, which ends all input handling and movement.
 */
using UnityEngine;

/// <summary>
/// Lanes map to x positions: Left is -XValue, Mid is 0 and Right is +XValue.
/// </summary>
public enum SIDE { Left, Mid, Right }

public class CharacterMovement : MonoBehaviour
{
    public SIDE player_side = SIDE.Mid;

    /// <summary>
    /// Target x of the current lane, set only by Dodge.
    /// </summary>
    private float NewXPos;

    public bool SwipeLeft;
    public bool SwipeRight;
    public bool SwipeUp;
    public bool SwipeDown;


    public float XValue;


    private CharacterController charactercontroller;
    private AudioSource audioS;
    private Animator anim;
    private Rigidbody rb;
    private GameObject gameManager;
    private GameManager managerScript;


    /// <summary>
    /// Smoothed x that trails NewXPos. Each frame's horizontal move is the gap between it and the
    /// current position.
    /// </summary>
    private float x = 0;
    public float speedOfDodge;

    /// <summary>
    /// Vertical speed in units per second; it is multiplied by deltaTime when the move is built.
    /// </summary>
    private float y = 0;
    public float JumpPower = 7f;

    /// <summary>
    /// Collider height and centre captured at Start, so that jumping and rolling can scale them and
    /// later restore them.
    /// </summary>
    private float ColHeight;
    private float ColCenterY;

    public bool killed = false;
    public int coins;

    public bool jump_higher = false;
    public float boostTime = 10f;
    /// <summary>
    /// Seconds the boost has been active. It only advances while jump_higher is true.
    /// </summary>
    private float counterTime = 0f;

    public bool InJump = false;

    // Start is called before the first frame update
    void Start()
    {
        charactercontroller = GetComponent<CharacterController>();
        rb = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();
        // This needs an object tagged GameManager; otherwise the next line throws on a null
        // reference.
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        managerScript = gameManager.GetComponent<GameManager>();
        audioS = GetComponent<AudioSource>();

        // These are read before Jump or Roll can alter the collider.
        ColHeight = charactercontroller.height;
        ColCenterY = charactercontroller.center.y;

        transform.position = Vector3.zero;

        killed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (jump_higher)
        {
            counterTime += Time.deltaTime;
            managerScript.jumpInfo.text = "SUPER JUMP!!!";
        }

        // With boostTime 10, a super jump lasts just over ten seconds. A second spring taken
        // during the boost does not restart the count.
        if (counterTime > boostTime)
        {
            jump_higher = false;
            counterTime = 0;
            managerScript.jumpInfo.text = "";
        }

        if (!killed)
        {
            // GetKeyDown is true only on the frame a key goes down, so each flag is a single-frame
            // pulse.
            SwipeLeft = Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow);
            SwipeRight = Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow);
            SwipeUp = Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
            SwipeDown = Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow);


            Dodge();

            // This is built before x is lerped, so the horizontal motion uses last frame's
            // smoothed x.
            Vector3 moving = new Vector3(x - transform.position.x, y * Time.deltaTime, 0);
            // The lerp factor is deltaTime * speedOfDodge. For example, speedOfDodge 10 at 0.0167
            // s per frame gives about 0.17, which closes roughly a sixth of the remaining gap each
            // frame.
            x = Mathf.Lerp(x, NewXPos, Time.deltaTime * speedOfDodge);
            charactercontroller.Move(moving);

            Jump();
            Roll();
        }
    }


    public void Dodge()
    {

        // Pressing left while already Left, or right while already Right, keeps the lane but still
        // plays the dodge animation.
        if (SwipeLeft)
        {
            if (player_side == SIDE.Mid)
            {
                NewXPos = -XValue;
                player_side = SIDE.Left;
            }
            else if (player_side == SIDE.Right)
            {
                NewXPos = 0;
                player_side = SIDE.Mid;
            }
            anim.Play("Dodge_left");
        }
        else if (SwipeRight)
        {
            if (player_side == SIDE.Mid)
            {
                NewXPos = XValue;
                player_side = SIDE.Right;
            }
            else if (player_side == SIDE.Left)
            {
                NewXPos = 0;
                player_side = SIDE.Mid;
            }
            anim.Play("Dodge_right");
        }
    }


    public void Jump()
    {
        // Jumping is accepted only while animator layer 0 is in run or a dodge state, so no new
        // jump can start mid-jump or mid-roll. These frames also restore the collider after a
        // roll.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("run") || anim.GetCurrentAnimatorStateInfo(0).IsName("Dodge_left") || anim.GetCurrentAnimatorStateInfo(0).IsName("Dodge_right"))
        {
            InJump = false;
            if (SwipeUp)
            {
                InJump = true;

                if (jump_higher)
                {
                    // With JumpPower 7, a boosted jump starts at 10.5 upward.
                    y = JumpPower * 1.5f;
                }
                else
                {
                    y = JumpPower;
                }
                
                anim.Play("Jumping");
                // This raises the collider centre by half while keeping the full height.
                charactercontroller.center = new Vector3(0, ColCenterY * 1.5f, 0);
                charactercontroller.height = ColHeight;
            }
            else
            {
                charactercontroller.center = new Vector3(0, ColCenterY, 0);
                charactercontroller.height = ColHeight;
            }
        }
        if (!charactercontroller.isGrounded)
        {
            // Gravity is twice JumpPower per second. With JumpPower 7, y falls by 14 each second,
            // so a normal jump peaks after about half a second.
            y -= JumpPower * 2 * Time.deltaTime;
        }
    }


    public void Roll()
    {
        if (SwipeDown)
        {
            InJump = false;
            // A strong downward push, so a roll started in the air drops quickly.
            y -= 10f;
            // This halves both height and centre; Jump restores them once the animator is back in
            // run or dodge.
            charactercontroller.center = new Vector3(0, ColCenterY / 2, 0);
            charactercontroller.height = ColHeight / 2;
            anim.Play("Roll");
        }
    }

    public void kill_him()
    {
        audioS.Play();
        
        rb.constraints = RigidbodyConstraints.FreezeAll;

        // Snaps the character to ground height while keeping x and z.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        killed = true;
        anim.Play("Falling");
        Debug.Log("killed");
    }
}
