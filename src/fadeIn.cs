using UnityEngine;

public class FadeIn : MonoBehaviour
{
    public SpriteRenderer TargetSprite;
    public float alphaValue;

    // Start is called before the first frame update
    void Start()
    {
        TargetSprite.enabled = true;
        // Starts fully opaque black and loses 0.005 alpha per frame, so the fade takes about 200
        // frames.
        alphaValue = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (alphaValue > 0)
        {
            alphaValue -= 0.005f;

            // The colour is forced to black, so any tint set on the sprite is replaced.
            TargetSprite.color = new Color(0, 0, 0, alphaValue);
        }
    }
}
