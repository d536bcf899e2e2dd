using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PlayerState
{
    INACTIVE,
    IDLE,
    MOVING,
    CHARGING_ARCSHOT,
    SHOOTING_ARCSHOT,
    CHARGING_DIRECTSHOT,
    SHOOTING_DIRECTSHOT,
    JUMPING,
    LANDING,
    SHUTTER_START,
    SHUTTER,
    SHUTTER_END,
    DEFEATED
}

/// <summary>
/// Key names for Input.GetKey; InitializePlayer fills them from PlayerNumber.
/// </summary>
public struct PlayerInputs
{
    public string left;
    public string right;
    public string up;
    public string down;
    public string button1;
    public string button2;
}

/// <summary>
/// One house, driven by a frame-counted state machine. StateTimer has a different meaning in each
/// state and must be reset on each transition.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    //The player's number
    public int PlayerNumber;

    //The player's health
    public int Health;

    //The rigidbody
    public Rigidbody2D body;

    public PlayerState State;
    public PlayerInputs Controls;
    public int StateTimer;

    //Script for player's landing jitter
    public FightLogoScript JitterScript;
    public FightLogoScript ShieldJitter; //A pointer to the shield's jitter script

    //Player shielding effects
    public SpriteRenderer ShieldSprite;
    public CircleCollider2D ShieldCollider;

    //Points to the chimney and door objects
    public GameObject Chimney;
    public GameObject Door;

    //The stretch of the player, used for transforming the character
    public Vector2 Stretch;

    //Velocity-type constants
    public float Velocity;
    public float MaxVelocity;
    public float JumpStrength;
    
    //List of the projectiles
    public List<GameObject> ArcProjectiles;
    public List<GameObject> DirectProjectiles;

    //Queues containing the projectiles
    public Queue<GameObject> ArcQueue;
    public Queue<GameObject> DirectQueue;

    //Constants for the projectiles in the queues
    public int MaxArcQueueLength;
    public int MaxDirectQueueLength;

    //Starts by initializing the player
    private void Awake()
    {
        //Sets Queues
        ArcQueue = new Queue<GameObject>();
        DirectQueue = new Queue<GameObject>();

        //Init player
        InitializePlayer();

        //Init stretch
        Stretch = new Vector2(1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // CheckForLife runs after ManageState, so a house at zero health is set DEFEATED even if
        // input changed its state this frame.
        ManageState();
        CheckForLife();
        UpdateStretch();

        //Updates the shield so it knows where it is, too
        ShieldJitter.BasePosition = new Vector2(transform.position.x, transform.position.y);
    }

    //Generates an element to randomly occupy the queue for arc projectiles
    private void GenerateArcQueueItem()
    {
        // An empty prefab list adds nothing, so the queue can stay empty and firing is skipped.
        if(ArcProjectiles.Count > 0)
        {
            ArcQueue.Enqueue(ArcProjectiles[Random.Range(0, ArcProjectiles.Count)]);
        }
    }

    //Same, but for direct projectiles
    private void GenerateDirectQueueItem()
    {
        if (DirectProjectiles.Count > 0)
        {
            DirectQueue.Enqueue(DirectProjectiles[Random.Range(0, DirectProjectiles.Count)]);
        }
    }

    //Fills the projectile queues and sets the input keys
    private void InitializePlayer()
    {
        //Fill the queues
        for(int i = 0; i < MaxArcQueueLength; i++)
        {
            GenerateArcQueueItem();
        }

        for(int i = 0; i < MaxDirectQueueLength; i++)
        {
            GenerateDirectQueueItem();
        }

        // Controls are assigned only for players 1 and 2; any other number leaves them unset.
        if (PlayerNumber == 1)
        {
            Controls.left = "a";
            Controls.right = "d";
            Controls.up = "w";
            Controls.down = "s";
            Controls.button1 = "1";
            Controls.button2 = "2";
        }

        if (PlayerNumber == 2)
        {
            Controls.left = "j";
            Controls.right = "l";
            Controls.up = "i";
            Controls.down = "k";
            Controls.button1 = "9";
            Controls.button2 = "0";
        }
    }

    //Manages the player state
    private void ManageState()
    {
        switch(State)
        {
            case PlayerState.INACTIVE:
                break;
            case PlayerState.IDLE:
                ManageIdle();
                break;
            case PlayerState.MOVING:
                ManageMoving();
                break;
            case PlayerState.CHARGING_ARCSHOT:
                ManageChargeArcShot();
                break;
            case PlayerState.SHOOTING_ARCSHOT:
                ManageShootArcShot();
                break;
            case PlayerState.CHARGING_DIRECTSHOT:
                ManageChargeDirectShot();
                break;
            case PlayerState.SHOOTING_DIRECTSHOT:
                ManageShootDirectShot();
                break;
            case PlayerState.JUMPING:
                ManageJumping();
                break;
            case PlayerState.LANDING:
                ManageLanding();
                break;
            case PlayerState.SHUTTER_START:
                ManageShutterStart();
                break;
            case PlayerState.SHUTTER:
                ManageShutter();
                break;
            case PlayerState.SHUTTER_END:
                ManageShutterEnd();
                break;
            case PlayerState.DEFEATED:
                ManageDefeated();
                break;
        }
    }

    //Updates player state in case they lost the game
    private void CheckForLife()
    {
        if(Health <= 0)
        {
            State = PlayerState.DEFEATED;
            Health = 0;
        }
    }

    //Manages Idle Input
    private void ManageIdle()
    {
        //If they want to move left or right
        if (Input.GetKey(Controls.left) || Input.GetKey(Controls.right))
        {
            State = PlayerState.MOVING;
        }

        //If they want to press button 1
        if(Input.GetKey(Controls.button1))
        {
            StateTimer = 0;
            State = PlayerState.CHARGING_ARCSHOT;
        }

        //If they want to press button 2
        if (Input.GetKey(Controls.button2))
        {
            StateTimer = 0;
            State = PlayerState.CHARGING_DIRECTSHOT;
        }

        //If they press down
        if(Input.GetKey(Controls.down))
        {
            StateTimer = 0;
            State = PlayerState.SHUTTER_START;
        }

        //If they want to jump
        if(Input.GetKeyDown(Controls.up))
        {
            State = PlayerState.JUMPING;
            StateTimer = 0;
        }
    }

    //Manages movement input 
    private void ManageMoving()
    {
        if (Input.GetKey(Controls.left))
        {
            // Moves the transform directly rather than through the rigidbody, so the speed is
            // MaxVelocity units per second.
            transform.position += new Vector3(-MaxVelocity * Time.deltaTime, 0, 0);
        }
        else if (Input.GetKey(Controls.right))
        {
            transform.position += new Vector3(MaxVelocity * Time.deltaTime, 0, 0);
        }
        else
        {
            State = PlayerState.IDLE;
        }

        //Same as idle controls
        if (Input.GetKey(Controls.button1))
        {
            StateTimer = 0;
            State = PlayerState.CHARGING_ARCSHOT;
        }

        if (Input.GetKey(Controls.button2))
        {
            StateTimer = 0;
            State = PlayerState.CHARGING_DIRECTSHOT;
        }

        if (Input.GetKeyDown(Controls.up))
        {
            State = PlayerState.JUMPING;
            StateTimer = 0;
        }

        if (Input.GetKey(Controls.down))
        {
            StateTimer = 0;
            State = PlayerState.SHUTTER_START;
        }
    }

    //Charging arc shot controller
    private void ManageChargeArcShot()
    {
        //Continually increment until a cap is reached
        StateTimer = Mathf.Clamp(++StateTimer, 50, 100);

        //If the key is released, fire the arc shot from the queue
        if (Input.GetKeyUp(Controls.button1))
        {
            State = PlayerState.SHOOTING_ARCSHOT;

            // With an empty queue the player still goes through the firing recovery.
            if (ArcQueue.Count > 0)
            {
                FireArcShot();
            }

            StateTimer = 0;
        }
    }


    //Fires an arc shot
    private void FireArcShot()
    {
        //Spawn at the chimney position
        GameObject proj = Instantiate(ArcQueue.Dequeue(), Chimney.transform.position, transform.rotation);



        proj.GetComponent<ArcProjectileScript>().FiredByPlayer = PlayerNumber;

        if (PlayerNumber == 1)
        {
            // The force is 4 × StateTimer on both axes, a 45° launch: 50 frames gives (200, 200).
            // Player 2 mirrors X.
            proj.GetComponent<Rigidbody2D>().AddForce(new Vector2(StateTimer, StateTimer) * 4);
        }
        else if (PlayerNumber == 2)
        {
            proj.GetComponent<Rigidbody2D>().AddForce(new Vector2(-StateTimer, StateTimer) * 4);
        }

        GenerateArcQueueItem();
    }

    //Manages shooting an arc shot
    private void ManageShootArcShot()
    {
        //Delay before allowing the player to move
        if (++StateTimer >= 15)
        {
            State = PlayerState.IDLE;
        }
    }

    //Managing charging direct shot
    private void ManageChargeDirectShot()
    {
        //Continually increment until a cap is reached
        StateTimer = Mathf.Clamp(++StateTimer, 10, 80);

        //If the key is released, fire the direct shot from the queue
        if (Input.GetKeyUp(Controls.button2))
        {
            State = PlayerState.SHOOTING_DIRECTSHOT;

            if (DirectQueue.Count > 0)
            {
                FireDirectShot();
            }

            StateTimer = 0;
        }
    }

    //Fires a direct shot
    private void FireDirectShot()
    {

        GameObject proj = Instantiate(DirectQueue.Dequeue(), Door.transform.position, transform.rotation);
        DirectProjectileScript directscript = proj.GetComponent<DirectProjectileScript>();
        directscript.FiredByPlayer = PlayerNumber;

        if (PlayerNumber == 1)
        {  
            // SpeedConstant is the force added each frame, taken from the charge; player 2 fires
            // leftwards with a flipped sprite.
            directscript.SpeedConstant = StateTimer;
        }
        else if (PlayerNumber == 2)
        {
            directscript.SpeedConstant = -StateTimer;
            proj.GetComponent<SpriteRenderer>().flipX = true;
        }


        GenerateDirectQueueItem();
    }


    //Managing the direct shot being fired
    private void ManageShootDirectShot()
    {
        //Delay before allowing the player to move
        if (++StateTimer >= 45)
        {
            State = PlayerState.IDLE;
        }
    }

    //Manages jumping
    private void ManageJumping()
    {
        // The impulse is applied once; JUMPING then ends only through a Floor collision.
        if(StateTimer == 0)
        {
            //Gives an initial jump force (part of a motion equation)
            body.AddForce(new Vector2(0, JumpStrength));
        }

        StateTimer++;
    }

    //Manages landing
    private void ManageLanding()
    {
        if(StateTimer == 0)
        {
            JitterScript.enabled = true;
            // Shaking starts where the house landed; the jitter script takes over its position
            // until it is disabled.
            JitterScript.BasePosition = new Vector2(transform.position.x, transform.position.y);
        }

        //Simply delays before allowing player to do anything
        if (++StateTimer >= 30)
        {
            State = PlayerState.IDLE;
            JitterScript.enabled = false;
        }
    }

    //Manages a delay for shutter
    private void ManageShutterStart()
    {
        // The shield rises after 11 frames of wind-up and stays up while down is held.
        if(++StateTimer > 10)
        {
            State = PlayerState.SHUTTER;

            //Turn Everything On
            ShieldSprite.enabled = true;
            ShieldCollider.enabled = true;
        }
    }

    //Holds the shutter until down is released
    private void ManageShutter()
    {
        if(!Input.GetKey(Controls.down))
        {
            State = PlayerState.SHUTTER_END;
            StateTimer = 0;

            //Turn Everything off
            ShieldSprite.enabled = false;
            ShieldCollider.enabled = false;
        }
    }

    //Manages shutter ending
    private void ManageShutterEnd()
    {
        // After the shield drops, the player waits 26 frames before acting again.
        if(++StateTimer > 25)
        {
            State = PlayerState.IDLE;
        }
    }

    //Manages loss state
    private void ManageDefeated()
    {
        // Runs every frame while defeated, flattening the house, dropping its shield and keeping
        // Health at 0.
        ShieldSprite.enabled = false;
        ShieldCollider.enabled = false;
        Stretch = new Vector2(2.5f, 0.4f);
        Health = 0;
    }

    //Manages the stretch of the player
    private void UpdateStretch()
    {
        transform.localScale = new Vector3(Stretch.x, Stretch.y, 1);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a landing from a jump triggers the landing state; touching the floor in any other
        // state is ignored.
        if (collision.collider.tag == "Floor" && State == PlayerState.JUMPING)
        {
            State = PlayerState.LANDING;
            StateTimer = 0;
        }
    }

}
