using UnityEngine;

public class FadeOutScript : MonoBehaviour
{
    public SpriteRenderer TargetSprite;
    public float alpha;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Raises black alpha by 0.005 per frame, about 200 frames from 0 to 1, matching the
        // loadout screen's 200-frame wait.
        if (alpha < 1)
        {
            alpha += 0.005f;

            TargetSprite.color = new Color(0, 0, 0, alpha);
        }
    }
}
