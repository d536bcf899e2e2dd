using UnityEngine;

public class FightLogoScript : MonoBehaviour
{
    public Vector2 BasePosition;
    public Vector2 Jitter;

    public int StateTimer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the sprite only every third frame, to a random offset within ±Jitter around
        // BasePosition.
        if(++StateTimer == 3)
        {
            StateTimer = 0;
            //Set a random new position
            Vector2 pos = new Vector2(Random.Range(-Jitter.x, Jitter.x), Random.Range(-Jitter.y, Jitter.y));
            transform.position = BasePosition + pos;
        }
    }
}
