using UnityEngine;

/// <summary>
/// Turns the background sprite on at scene start, so it can stay disabled in the editor.
/// </summary>
public class BackgroundActivator : MonoBehaviour
{
    public SpriteRenderer background;

    // Start is called before the first frame update
    void Start()
    {
        background.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
