using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the pause canvas, time scale, camera control and cursor lock together on the Pause
/// button.
/// </summary>
public class PauseManager : MonoBehaviour
{
    public Transform pauseCanvas;         // Canvas holding the UI elements controlled by this manager. Set automatically via inspector.
    public Text mainMenuButton;                     // Text displaying the play/restart button. Set it automatically via inspector.
    public Transform CursorObj;
    public CameraController camController;

    // Booleand for checking if the game is paused.
    bool isPaused = false;

    int increment = 1;

    // Use for implening play/pause
    void Update()
    {
        // Makes the main menu button behavior interesting.
        // Use this line to slow scale faster or slower.
        PulseBtn();
        // Checks for pause button
        if (Input.GetButtonDown("Pause"))
        {
            // Toggling the cursor instead of setting it means the pause and cursor states can
            // drift apart if the cursor is changed elsewhere.
            ToggleCursorLock();

            //  Pause Scenario
            if (isPaused == false)
            {
                // Mostly UI Stuff
                pauseCanvas.gameObject.SetActive(true);
                isPaused = true;

                //Camera control here....Dont pause the game or it will get nauseous!!
                camController.active = false;
                //Prevents movement of all non-player objects. Allows movement of player because he's so cool.
                Time.timeScale = 0.0f;

            }

            //  UnPause Scenario
            else if (isPaused == true)
            {
                // Mostly UI Stuff
                pauseCanvas.gameObject.SetActive(false);
                isPaused = false;

                //Camera control here....Tell the camera to go back.
                camController.active = true;
                //Allows movement of all non-player objects. Allows movement of player because he's so cool.
                Time.timeScale = 1f;
            }
        }
    }

    /// <summary>
    /// Moves the font size one point per frame between 145 and 161, so the speed depends on frame
    /// rate and keeps running while the time scale is zero.
    /// </summary>
    void PulseBtn()
    {
        if (mainMenuButton.fontSize <= 145)
        {
            increment = 1;
            mainMenuButton.fontSize = 145;
        }
        else if (mainMenuButton.fontSize > 160)
        {
            increment = -1;
            mainMenuButton.fontSize = 160;
        }
        mainMenuButton.fontSize += increment;
    }
    public void ResetDifficulty()
    {
        GameVariables.Dificulty = 0;
    }


    public void ToggleCursorLock()
    {
        if(Cursor.lockState == CursorLockMode.Locked)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }

        
    }

    /// <summary>
    /// For the resume button. It sets the same state as unpausing with the key but leaves the
    /// cursor lock unchanged.
    /// </summary>
    public void UnPause()
    {
        pauseCanvas.gameObject.SetActive(false);
        camController.active = true;
        isPaused = false;
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Set the time scale back before leaving the scene so the next scene does not start frozen.
    /// </summary>
    public void ResetTime()
    {
        Time.timeScale = 1f;
    }


}
