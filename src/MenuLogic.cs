/*
 * Button handler that loads the StartingArea scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuLogic : MonoBehaviour
{
    public void MudarCena()
    {
        SceneManager.LoadScene("StartingArea");
    }
}
