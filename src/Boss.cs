/*
 * Runs a boss fight. Each frame four timers advance, and any timer that reaches its cooldown fires
 * its attack pattern around the player or the boss; the spawned prefabs do the damage. Colliding
 * player spells take 10 hp each, and once hp reaches 0 the win text shows and a coroutine returns
 * to the menu 1.5 s later. Starting hp is 150 times a multiplier saved in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boss : MonoBehaviour
{
    public GameObject spell1Prefab;
    public GameObject spell2Prefab;
    public int hp = 150;

    
    public GameObject spell4Prefab;
   
    public GameObject _winningText; 
    /// <summary>
    /// Each timer counts seconds since its spell last fired; resetting it to a nonzero value
    /// shortens every gap after the first cast.
    /// </summary>
    private float timer1;
    private float timer2;
    private float timer3;
    private float timer4;
    private float spell2Speed = 5f;
    public Transform player;
    private float spell4Distance = 5f;
    private float cooldown1 = 7f;
    private float cooldown2 = 5f;
    private float cooldown3 = 3f;
    private float cooldown4 = 12f;

    private void Start()
    {
        // An object tagged Player must exist when Start runs, or reading its transform throws; the
        // cached transform aims spells 1 and 2.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        // Dificuldade stores 1 or 3 under this key, so the boss starts with 150 or 450 hp; 1 is
        // used when nothing was saved.
        int multiplier = PlayerPrefs.GetInt("BossHpMultiplier", 1);
        // Reset to the base value before multiplying, so a different hp set on the component is
        // not what gets scaled.
        hp = 150;
        ChangeHpMultiplier(multiplier);
    }

    private void Update()
    {
        timer1 += Time.deltaTime;
        timer2 += Time.deltaTime;
        timer3 += Time.deltaTime;
        timer4 += Time.deltaTime;

        // Worked intervals: spell 1 first fires at 7 s, then every 6 s because its timer restarts
        // at 1; spell 2 fires at 5 s, then every 2 s; spell 3 every 3 s; spell 4 at 12 s, then
        // every 8 s.
        if (timer1 >= cooldown1)
        {
            CastSpell1();
            timer1 = 1f; // Reinicia o cooldown da habilidade 1
        }
        if (timer2 >= cooldown2)
        {
            CastSpell2();
            timer2 = 3f; // Reinicia o cooldown da habilidade 2
        }
        if (timer3 >= cooldown3)
        {
            CastSpell3();
            timer3 = 0; // Reinicia o cooldown da habilidade 3
        }
        if (timer4 >= cooldown4)
        {
            CastSpell4();
            timer4 = 4f; // Reinicia o cooldown da habilidade 4
        }
        if (hp <= 0)
        {
            _winningText.SetActive(true); 
            StartCoroutine(GoToMenu());
            // Stops the spells and this check; the coroutine still runs.
            enabled = false;
        }

    }



    private void CastSpell1()
    {
        // Spawns one unit above where the player stands at cast time; it does not follow the
        // player afterwards.
        Vector2 spawnPosition = new Vector2(player.position.x, player.position.y + 1.0f);
        Instantiate(spell1Prefab, spawnPosition, Quaternion.identity);
    }

    private void CastSpell2()
    {
        Vector2 centerPosition = transform.position;
        Vector2 targetPosition = player.position;

        // Unit vector from boss to player; if both sit at the same point, normalized gives zero
        // and the beams get no speed.
        Vector2 direction = (targetPosition - centerPosition).normalized;

        // Perpendicular to the direction: 90 degrees rotated (for vertical alignment)
        Vector2 perpendicular = new Vector2(-direction.y, direction.x);

        // Offsets of the beams in the row
        float[] offsets = { -5f, -3f, 0f, 3f, 5f };

        // Each offset is halved, so the five beams aim at points -2.5, -1.5, 0, 1.5 and 2.5 units
        // beside the player, a fan that widens with distance from the boss.
        foreach (float offset in offsets)
        {
            // Calculate offset position along perpendicular axis
            Vector2 offsetPosition = targetPosition + perpendicular * offset * 0.5f;
            Vector2 beamDirection = (offsetPosition - centerPosition).normalized;

            // Beams start half a unit out from the boss centre, along their own direction.
            Vector2 beamSpawn = centerPosition + beamDirection * 0.5f;
            GameObject beam = Instantiate(spell2Prefab, beamSpawn, Quaternion.identity);

            // Rotate beam to face movement direction
            beam.transform.right = beamDirection;

            // Velocity is set only when the prefab has a Rigidbody2D; without one, the beam stays
            // where it spawned.
            Rigidbody2D rb = beam.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                rb.linearVelocity = beamDirection * spell2Speed;
            }
        }
    }




    private void CastSpell3()
    {
        Vector2 center = transform.position;
        int beamCount = 8; // Number of beams in a circle
        
        for (int i = 0; i < beamCount; i++)
        {
            // Eight beams sit 45 degrees apart, starting at 0 along +x.
            float angle = i * (360f / beamCount) * Mathf.Deg2Rad;
            Vector2 direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
            
            Vector2 beamSpawn = center + direction * 0.5f;
            GameObject beam = Instantiate(spell2Prefab, beamSpawn, Quaternion.identity);
            beam.transform.right = direction;
            
            Rigidbody2D rb = beam.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                rb.linearVelocity = direction * (spell2Speed / 1.5f); // Slower speed than aimed shots
            }
        }
    }

    private void CastSpell4()
    {
        Vector2 center = transform.position;
        int spellCount = 3; // Number of spells in a circle

        for (int i = 0; i < spellCount; i++)
        {
            // Three spells at 0, 120 and 240 degrees, each placed 5 units from the boss.
            float angle = i * (360f / spellCount) * Mathf.Deg2Rad;
            Vector2 direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));

            // Spawn position for each spell, spaced by given distance
            Vector2 spellSpawn = center + direction * spell4Distance;
            Instantiate(spell4Prefab, spellSpawn, Quaternion.identity);
        }
    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("PlayerSpell"))
        {
            // Each hit removes 10 hp, so 150 hp takes 15 hits and 450 takes 45; the spell object
            // is destroyed on contact.
            hp -= 10;
            Destroy(collision.gameObject);
        }
    }
    IEnumerator GoToMenu()
    {
        // The win or loss text stays on screen for 1.5 s before the Menu scene loads.
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Menu");
    }
    void ChangeHpMultiplier(int multiplier)
    {
        // Scales whatever hp holds when called; Start calls it once, right after resetting hp to
        // 150.
        hp *= multiplier;
    }

}
