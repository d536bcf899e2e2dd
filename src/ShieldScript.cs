using UnityEngine;

public class ShieldScript : MonoBehaviour
{
    public PlayerScript player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Takes in a damage then just does that
    public void AwardDamage(int damage)
    {
        // Health may go below zero here; PlayerScript clamps it to 0 when it detects the defeat.
        player.Health -= damage;
    }
}
