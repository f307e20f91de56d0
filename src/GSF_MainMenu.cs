/*
 * Play button handler: loads the Gameplay scene by its enum member's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GSF_MainMenu : MonoBehaviour
{
    public void PlayBtn()
    {
        SceneManager.LoadScene(Scenes.Gameplay.ToString());
    }
}
