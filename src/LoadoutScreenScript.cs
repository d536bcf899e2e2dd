/*
 * Waits on the loadout screen for Return, then hides the canvas and enables the fade-out sprite
 * and its script. State 1 then counts 200 frames and loads scene 2. End quits from either state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadoutScreenScript : MonoBehaviour
{
    /// <summary>
    /// 0 waits for Return; 1 counts down the fade.
    /// </summary>
    public int State;
    public int StateTimer;

    public FadeOutScript FadeOut;
    public SpriteRenderer FadeOutSprite;
    public Canvas canvas;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(State == 0)
        {
            if(Input.GetKeyDown(KeyCode.Return))
            {
                State = 1;
                FadeOutSprite.enabled = true;
                FadeOut.enabled = true;
                canvas.enabled = false;
            }
        }
        else if(State == 1)
        {
            if(++StateTimer >= 200)
            {
                SceneManager.LoadScene(2);
            }
        }

        if (Input.GetKeyDown(KeyCode.End))
        {
            Application.Quit();
        }
    }
}
