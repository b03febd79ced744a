using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Fires three events on three separate key presses, in order, but only once readyOn is set.
/// </summary>
public class InstListenerScript : MonoBehaviour
{
    public UnityEvent click1event;          // Event to fire on first click
    public UnityEvent click2event;          // event to fire on second click
    public UnityEvent lastClickevent;           // event to fire on the last click
    bool click1, click2, lastclick;             // flags to check if we're on the first or second click

    public bool readyOn { get; set; }           // flag to see if we're on the right screen or not


    // Start is called before the first frame update
    void Start()
    {
        click1 = false;
        click2 = false;
        lastclick = false;

    }

    // Update is called once per frame
    void Update()
    {
        // only do this if the right screen is on
        if (readyOn)
        {
            // if first click
            if (Input.anyKeyDown && !click1)
            {
                // fire first event
                click1event.Invoke();
                // set the flag to true so the player knows they moved past this step
                click1 = true;
            }
            // if second click
            else if (Input.anyKeyDown && !click2)
            {
                // fire the second event
                click2event.Invoke();
                // set the flag to true so the player knows they moved past this step
                click2 = true;
            }
            // if last click
            else if (Input.anyKeyDown && !lastclick)
            {
                // fire the last event
                lastClickevent.Invoke();
                // set the flag to true so the player knows they moved past this step
                lastclick = true;
            }

        }
    }

    // function to let the script know when the right screen is on
    public void ReadyForInst(bool value)
    {
        readyOn = value;
    }
}
