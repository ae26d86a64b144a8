/*
 * Button handlers that save a boss hp multiplier of 3 or 1, which Boss reads when it starts.
 */
using UnityEngine;
public class Dificuldade : MonoBehaviour
{


    public void AumentarVida()
    {
        PlayerPrefs.SetInt("BossHpMultiplier", 3);
        PlayerPrefs.Save();
    }

    public void DiminuirVida()
    {
        PlayerPrefs.SetInt("BossHpMultiplier", 1);
        PlayerPrefs.Save();
    }
}
