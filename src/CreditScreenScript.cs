using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditScreenScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Return and Left Arrow both go back to scene 0; End quits the application.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene(0);
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SceneManager.LoadScene(0);
        }

        if (Input.GetKeyDown(KeyCode.End))
        {
            Application.Quit();
        }
    }
}
