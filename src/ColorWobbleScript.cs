using UnityEngine;

public class ColorWobbleScript : MonoBehaviour
{
    public SpriteRenderer Renderer;
    public Color BaseColor;
    public Color SecondColor;
    public float Speed;

    public float Timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Speed;

        // Cosine runs from -1 to 1, and Lerp clamps its t, so the colour stays at BaseColor for
        // half of each cycle.
        Renderer.color = Color.Lerp(BaseColor, SecondColor, Mathf.Cos(Timer));

        // Wrapping at 100 keeps Timer small, but it is not a multiple of 2π, so the colour jumps
        // once per wrap.
        Timer %= 100;
    }
}
