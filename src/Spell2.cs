using UnityEngine;

public class Spell2 : MonoBehaviour
{
    public int dano = 15;
    public int lifetime = 3;

    void Start()
    {
        // Lifetime is in seconds; beams that hit nothing still disappear.
        Destroy(gameObject, lifetime);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // If it hits the player, deal damage and destroy beam
        if (collision.gameObject.CompareTag("Player"))
        {
            Player_Controller player = collision.gameObject.GetComponent<Player_Controller>();
            if (player != null)
            {
                player.TakeDamage(dano);
            }
            Destroy(gameObject);
            // Returning stops the barrier check from running on a beam that has already been
            // destroyed.
            return;
        }
        

        // If it hits the invisible barrier, destroy beam
        if (collision.gameObject.CompareTag("Barrier"))
        {
            Destroy(gameObject);
        }
    }
}
