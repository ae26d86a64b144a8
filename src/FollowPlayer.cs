/*
 * Eases this object toward the player each frame by 12.5% of the gap, so from 8 units away it
 * moves 1; its own z is kept.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform Player;             
    public float velocidad = 0.125f;   

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void LateUpdate()
    {
        if (Player != null)
        {
            Vector3 targetPosition = Player.position;

            Vector3 smoothedPosition = Vector3.Lerp(transform.position, targetPosition, velocidad);
            transform.position = new Vector3(smoothedPosition.x, smoothedPosition.y, transform.position.z);
        }
    }
}
