/*
 * Lets a player bullet pass through the player's collider, and destroys the bullet on its first
 * collision with anything else.
 */
using UnityEngine;

public class BulletLogic : MonoBehaviour
{
    private Rigidbody2D playerRb;                
    private void Start()
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        playerRb = playerObj.GetComponent<Rigidbody2D>();


        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), playerObj.GetComponent<Collider2D>());

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(gameObject);
    }
}
