using UnityEngine;

public class ArcProjectileScript : MonoBehaviour
{
    public GameObject Particle;
    public int FiredByPlayer;
    public int ProjectileDamage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Floor contact spawns the break particle, the death plane removes the shot silently, and a
    /// house hit counts only against the other player.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Floor")
        {
            BreakObject();
        }
        else if(collision.collider.tag == "DeathPlane")
        {
            Destroy(this.gameObject);
        }

        //If house
        else if (collision.collider.tag == "House")
        {
            PlayerScript player = collision.gameObject.GetComponent<PlayerScript>();

            //Only damage the house if it was fired by the other player
            if(FiredByPlayer != player.PlayerNumber)
            {
                // A hit on the shooter's own house neither damages it nor destroys the shot, so it
                // keeps flying.
                player.Health -= ProjectileDamage;
                BreakObject();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger this shot enters is expected to carry a ShieldScript; the shield absorbs 3
        // damage on its owner instead of ProjectileDamage.
        collision.gameObject.GetComponent<ShieldScript>().AwardDamage(3);
        BreakObject();
    }

    private void BreakObject()
    {
        Instantiate(Particle, this.transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
