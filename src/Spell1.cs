/*
 * A ground spell that disappears after 4 s; while the player stands in its trigger, it deals 15
 * damage for each full second of contact.
 */
using UnityEngine;

public class Spell1 : MonoBehaviour
{
    private float tempoPassado = 0f;        
    public int dano = 15;                      
    public float tempoParaDesaparecer = 4f;    

    private float tempoEntreDano = 1f;
    private bool playerEmCima = false;         
    private Player_Controller player;
    private void Start()                     
    {
        Destroy(gameObject, tempoParaDesaparecer);
    }

    private void Update()
    {
        if (playerEmCima)
        {
            // The count is not reset when the player leaves, so stepping out and back in resumes
            // from the time already built up.
            tempoPassado += Time.deltaTime;
            if (tempoPassado >= tempoEntreDano)
            {
                tempoPassado = 0f;
                AplicarDano();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerEmCima = true;
            // Player_Controller is looked up once, on first contact, and reused for every later
            // tick.
            if (player == null)
            {
                player = other.GetComponent<Player_Controller>();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerEmCima = false;
        }
    }

    void AplicarDano()
    {
        if (player != null)
        {
            player.TakeDamage(dano);
        }
    }
}
