using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows or hides the main menu canvas from a UI event.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
    public Transform menuCanvas;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Open/close the main canvas
    public void HandleMainCanvas(bool open)
    {
        menuCanvas.gameObject.SetActive(open);

        // This branch is empty, so open only sets whether the canvas is active.
        if(open)
        {                             
        }
    }
}
