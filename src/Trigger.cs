/*
 * Keeps the barrier and the boss inactive until the player enters this trigger, then enables both
 * at once.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    public GameObject Barrier;
    public GameObject Boss;

    private void Start()
    {
        Barrier.SetActive(false);
        Boss.SetActive(false);
    }
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if(collision.CompareTag("Player"))
        {
            Barrier.SetActive(true);
            Boss.SetActive(true);

        }

     }
}
