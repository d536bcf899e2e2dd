using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreenScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey, not GetKeyDown, so holding Return also loads the loadout scene. Right Arrow
        // opens scene 3.
        if (Input.GetKey(KeyCode.Return))
        {
            SceneManager.LoadScene(1);          
        }

        if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            SceneManager.LoadScene(3);
        }

        if(Input.GetKey(KeyCode.End))
        {
            Application.Quit();
        }
    }
}
