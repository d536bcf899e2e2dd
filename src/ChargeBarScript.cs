using UnityEngine;

public class ChargeBarScript : MonoBehaviour
{
    public PlayerScript player;
    public Vector2 BaseScale;
    public float Percentage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        CalculateCharge();

        // BaseScale is the full-charge size; only the width shrinks with the charge.
        transform.localScale = new Vector3(BaseScale.x * Percentage, BaseScale.y);
    }

    //Calculates the percentage of the overall charge
    private void CalculateCharge()
    {
        if(player.State == PlayerState.CHARGING_ARCSHOT)
        {
            // Arc charge is clamped to 50..100 frames, so 50 shows empty and 100 full; 75 gives
            // 0.5.
            Percentage = (player.StateTimer - 50f) / 50f;
        }
        else if(player.State == PlayerState.CHARGING_DIRECTSHOT)
        {
            // Direct charge is clamped to 10..80 frames, so 10 shows empty and 80 full; 45 gives
            // 0.5.
            Percentage = (player.StateTimer - 10f) / 70f;
        }
        else
        {
            Percentage = 0f;
        }

        Percentage = Mathf.Clamp(Percentage, 0f, 1f);
    }
}
