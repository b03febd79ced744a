using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button targets for loading scenes by build index or name, and for quitting.
/// </summary>
public class LevelLoader : MonoBehaviour
{


    public void LoadScene(int index)
    {
        //called when a button is clicked.
        SceneManager.LoadScene(index);
    }

    public void LoadScene(string sceneName)
    {
        //called when a button is clicked.
        SceneManager.LoadScene(sceneName);
    }


    public void quit()
    {
        // Application.Quit does nothing in the editor.
        Application.Quit();    
    }


}
