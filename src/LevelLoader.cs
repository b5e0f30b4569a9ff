/*
 * Scene navigation for UI buttons: go forward by build index or by name, reload the active scene,
 * or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    
    public void LoadNextScene()
    {
        // The next build index must exist in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    } 

    public void LoadNextScene(string scnName="Crashing")
    {
        SceneManager.LoadScene(scnName);
    } 

    public void ReloadScene()
    {        
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Quit(){
        Application.Quit();
    }
}
