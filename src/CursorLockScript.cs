using UnityEngine;

/// <summary>
/// Sets the cursor's visibility and lock when the scene starts, from the inspector values.
/// </summary>
public class CursorLockScript : MonoBehaviour
{

    // Support Note: This script interracts with the cursor. It allows a designer to choose the default lock state of the cursor.
    // The cussor lock setting can be overriden using a FlipCursor() function on an event in the editor.


    public bool cursorLocked;
    public bool canSeeCursor = true;

    // Use this for initialization
    void Start()
    {
        // Checks a visibility setting
        if (canSeeCursor)
        {
            Cursor.visible = true;
        }
        else if(!canSeeCursor)
        {
            Cursor.visible = false;
        }
        
        // Checks if the lock setting is true.
        if (cursorLocked)
        {
            //Hides the cursor
            Cursor.visible = false;
            //Locks the cursor position to the screen 
            Cursor.lockState = CursorLockMode.Locked;
        }
        // if lock setting is false.
        else if(!cursorLocked)
        {
            //Shows the cursor if the visibility setting allows it
            Cursor.visible = canSeeCursor;
            //Unlocks the cursor position to the screen 
            Cursor.lockState = CursorLockMode.None;
        }
    }

    //public function, callable on an event. 
    public void FlipCursor()
    {
        // Only flips the field, so it takes effect only if Start runs again.
        cursorLocked = !cursorLocked;
    }
}
