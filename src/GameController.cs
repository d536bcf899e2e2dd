/*
 * Runs the match as a frame-counted state machine. INTRO lasts 300 frames and starts the music,
 * START shows the fight logo for 60 frames, and FIGHT releases both players and watches for
 * defeat. A win or draw state then shows the wrecked sprites and reloads scene 0 after 200 frames.
 * Every transition resets the shared StateTimer to 0, so each state's one-time setup keys off
 * StateTimer == 0. Players are controlled only by writing their State fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public enum FightStates
{
    INTRO,
    START,
    FIGHT,
    P1WINS,
    P2WINS,
    DRAW
}

public class GameController : MonoBehaviour
{
    public FightStates State;
    /// <summary>
    /// Counts frames spent in the current state, not seconds, so every duration depends on frame
    /// rate.
    /// </summary>
    public int StateTimer;

    public PlayerScript P1;
    public PlayerScript P2;

    public AudioSource IntroSong;
    public AudioSource Ambiance;
    public AudioSource FightMessage;
    public AudioSource WoodFalling;

    public SpriteRenderer FightLogo;
    public SpriteRenderer P1Wrecked;
    public SpriteRenderer P2Wrecked;

    // Start is called before the first frame update
    void Start()
    {
        State = FightStates.INTRO;
    }

    // Update is called once per frame
    void Update()
    {
        ManageState();

        if(Input.GetKeyDown(KeyCode.End))
        {
            Application.Quit();
        }
    }

    //Manages the state
    private void ManageState()
    {
        switch(State)
        {
            case FightStates.INTRO:
                ManageIntro();
                break;
            case FightStates.START:
                ManageStart();
                break;
            case FightStates.FIGHT:
                ManageFight();
                break;
            case FightStates.P1WINS:
                ManageP1Win();
                break;
            case FightStates.P2WINS:
                ManageP2Win();
                break;
            case FightStates.DRAW:
                ManageDraw();
                break;
        }
    }

    //Simple intro progress
    private void ManageIntro()
    {
        if(StateTimer == 0)
        {
            IntroSong.Play();
            Ambiance.Play();
        }

        // After 300 Update calls the intro hands over to START.
        if (++StateTimer >= 300)
        {
            State = FightStates.START;
            StateTimer = 0;
        }
    }

    //Just plays a sound effect and gets onto the fight
    private void ManageStart()
    {
        if (StateTimer == 0)
        {
            FightMessage.Play();
            FightLogo.enabled = true;
        }

        if (++StateTimer >= 60)
        {
            State = FightStates.FIGHT;
            StateTimer = 0;
            // The logo is hidden on the same frame FIGHT begins.
            FightLogo.enabled = false;
        }
    }

    //Manages the fight logic
    private void ManageFight()
    {
        if(StateTimer == 0)
        {
            P1.State = PlayerState.IDLE;
            P2.State = PlayerState.IDLE;

            // Incrementing here makes the IDLE release run once; without it every frame would
            // overwrite the players' states, including DEFEATED.
            StateTimer++;
        }

        //If player 1 is defeated
        if(P1.State == PlayerState.DEFEATED)
        {
            State = FightStates.P2WINS;
            StateTimer = 0;
            WoodFalling.Play();
        }

        //If player 2 is defeated
        if(P2.State == PlayerState.DEFEATED)
        {
            State = FightStates.P1WINS;
            StateTimer = 0;
            WoodFalling.Play();
        }

        //If they both are defeated
        if(P1.State == PlayerState.DEFEATED && P2.State == PlayerState.DEFEATED)
        {
            // This check comes last, so a double defeat in one frame overrides the win state set
            // above; WoodFalling.Play is then called again that frame.
            State = FightStates.DRAW;
            StateTimer = 0;
            WoodFalling.Play();
        }

    }

    //Manages the win logic for player 1
    private void ManageP1Win()
    {
        // This is set every frame, so the winner ignores input until the scene reloads.
        P1.State = PlayerState.INACTIVE;
        P2Wrecked.enabled = true;

        // Because == is used, the reload fires exactly once, on the 200th frame of this state.
        if (++StateTimer == 200)
        {
            SceneManager.LoadScene(0);
        }
    }

    //Manages the win logic for player 2
    private void ManageP2Win()
    {
        P2.State = PlayerState.INACTIVE;
        P1Wrecked.enabled = true;

        if (++StateTimer == 200)
        {
            SceneManager.LoadScene(0);
        }
    }

    //Manages draw logic
    private void ManageDraw()
    {
        // Both players are already DEFEATED here, so neither one is set INACTIVE.
        P1Wrecked.enabled = true;
        P2Wrecked.enabled = true;

        if (++StateTimer == 200)
        {
            SceneManager.LoadScene(0);
        }
    }
}
