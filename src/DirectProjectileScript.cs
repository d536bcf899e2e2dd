/*
 * Pushes a horizontal projectile by adding force SpeedConstant along x every frame, so the sign of
 * SpeedConstant sets its direction. Hitting the other player's house subtracts ProjectileDamage
 * from that player's Health. Any trigger it enters is charged 3 damage through that object's
 * ShieldScript.
 */
using UnityEngine;

public class DirectProjectileScript : MonoBehaviour
{
    public GameObject Particle;

    public Rigidbody2D body;
    public float SpeedConstant;

    public int FiredByPlayer;
    public int ProjectileDamage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        body.AddForce(new Vector2(SpeedConstant, 0));
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "DeathPlane")
        {
            Destroy(this.gameObject);
        }

        if(collision.collider.tag == "House")
        {
            PlayerScript player = collision.gameObject.GetComponent<PlayerScript>();

            // Hitting the house of the player in FiredByPlayer deals no damage and leaves the
            // projectile intact.
            if(player.PlayerNumber != FiredByPlayer)
            {
                player.Health -= ProjectileDamage;
                BreakObject();
            }
        }

        // A collider tagged Direct breaks this projectile.
        if(collision.collider.tag == "Direct")
        {
            BreakObject();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        collision.gameObject.GetComponent<ShieldScript>().AwardDamage(3);
        BreakObject();
    }

    private void BreakObject()
    {
        Instantiate(Particle, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
