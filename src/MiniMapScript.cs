using UnityEngine;

/// <summary>
/// Makes the mini map camera follow the player from a fixed height and turn with the player's
/// heading.
/// </summary>
public class MiniMapScript : MonoBehaviour
{

    public Transform Player;
    public Camera MiniMapCamera;
    public float CameraDefaultSize, MinimumCameraSize, MaximumCameraSize;

    // Start is called before the first frame update
    void Start()
    {
        MiniMapCamera.orthographicSize = CameraDefaultSize;
    }


    //update which happens after normal update.
    void LateUpdate()
    {

        Vector3 newPosition = Player.position;
        // The camera keeps its own height so only the horizontal position follows the player.
        newPosition.y = MiniMapCamera.GetComponentInParent<Transform>().position.y; 
        MiniMapCamera.GetComponentInParent<Transform>().position = newPosition; //needs to remain the same height so it doesn't fling off into space

        // Pitches 90 degrees to look straight down and takes only the player's yaw.
        transform.rotation = Quaternion.Euler(90f, Player.eulerAngles.y, 0f);
        MiniMapScroller();

    }

    void MiniMapScroller()
    {
        //gets the mouse scroll anount
        float ScrollWheelValue = Input.GetAxisRaw("Mouse ScrollWheel");

        //scrolling will bring the camera in and out if its rangle is within the min/max camera sizes.
        if (ScrollWheelValue > 0f && MiniMapCamera.orthographicSize > MinimumCameraSize)
        {
            // Scrolling up zooms in. The bound is checked before the step, so the size can go up
            // to 1.25 past each limit.
            MiniMapCamera.orthographicSize -= 1.25f;
        }
        else if (ScrollWheelValue < 0f && MiniMapCamera.orthographicSize < MaximumCameraSize)
        {
            MiniMapCamera.orthographicSize += 1.25f;
        }

    }


}
