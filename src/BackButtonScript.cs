/*
 * Loads the scene named in goToSceneName whenever Escape is pressed, checked every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonScript : MonoBehaviour
{
    public string goToSceneName;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(goToSceneName);
        }
    }
}
