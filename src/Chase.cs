/*
 * Moves an enemy straight toward the player each frame. On touching the player it deals 10 damage,
 * gets an impulse away from the player and stops chasing until a 1.5 s coroutine, or any other
 * collision, clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chase : MonoBehaviour
{
    public GameObject player;
    private Rigidbody2D rb;
    public float speed;
    public float knockbackForce = 10f;
    public bool IsKnockedback = false;

    void Start() {

        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        rb = GetComponent<Rigidbody2D>();
    }

    void Update() {
        if (!IsKnockedback)
        {
            // Moves the transform directly rather than through the rigidbody, so chasing ignores
            // physics velocity; speed is in units per second.
            transform.position = Vector2.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject == player && !this.IsKnockedback)
        {
            IsKnockedback = true;
            // Not normalized, so the impulse grows with the distance between the two centres.
            Vector2 direction = transform.position - player.transform.position;
            rb.linearVelocity = Vector2.zero;
            rb.AddForce(direction * knockbackForce, ForceMode2D.Impulse);
            Player_Controller _player = player.GetComponent<Player_Controller>();
            if (_player != null)
            {
                _player.TakeDamage(10);
            }


            StartCoroutine(KnockbackTimer());
        }
        else
        {
            // Any collision other than a fresh hit on the player ends knockback at once, for
            // example hitting a wall.
            StopKnockback();
        }
    }

    void StopKnockback()
    {
        rb.linearVelocity = Vector2.zero;
        IsKnockedback = false;

    }

    IEnumerator KnockbackTimer()
    {
        yield return new WaitForSeconds(1.5f);

        StopKnockback();
    }
}
