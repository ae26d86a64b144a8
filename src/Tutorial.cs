using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public GameObject texto;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        texto.SetActive(false);
    }
    /// <summary>
    /// Toggles the tutorial text each time this is called.
    /// </summary>
    public void Set()
    {
        if(texto.activeSelf)
        {
            texto.SetActive(false);
        }
        else
        {
            texto.SetActive(true);
        }

    }
}
