using UnityEngine;

public class HealthBarScript : MonoBehaviour
{
    public PlayerScript player;

    public float Percentage;
    public Vector2 BaseScale;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Health is read as a percentage of 100; values above 100 or below 0 are clamped.
        Percentage = player.Health / 100f;

        Percentage = Mathf.Clamp(Percentage, 0, 1.0f);

        // The current Y scale is kept, so only the width reflects health.
        transform.localScale = new Vector3(BaseScale.x * Percentage, transform.localScale.y);
    }
}
