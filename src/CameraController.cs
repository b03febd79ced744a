using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform focalPoint; //this is the pivot point for the camera to go around, the car mesh
    public Transform cameraTrans; //this is the camera transform

    public bool invertY;
    Camera cam;

    public bool active = true;

    //X and Y input sensitivity
    [Range(1, 200)] public float sensitivityX = 50;
    [Range(1, 200)] public float sensitivityY = 50;

    [Range(1, 50)] public float camDistance = 10f;

    /// <summary>
    /// Only Y_AngleMax has an initializer. Y_AngleMin starts at 0 unless it is set in the
    /// inspector.
    /// </summary>
    public float Y_AngleMin, Y_AngleMax = 50f;

    float currentX;
    float currentY;
    Vector3 dir;

    // Start is called before the first frame update
    void Start()
    {
        cameraTrans = transform;
        cam = Camera.main;
        dir = Vector3.back;

        currentX = 108;
        currentY = 31;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            float yDirection = (invertY ? 1 : -1);
            // Not scaled by deltaTime, so the turn is per frame. Sensitivity 50 turns by half the
            // raw axis value each frame.
            currentX += Input.GetAxis("Mouse X") * sensitivityX / 100;
            currentY += yDirection * Input.GetAxis("Mouse Y") * sensitivityY / 100;

            currentY = Mathf.Clamp(currentY, Y_AngleMin, Y_AngleMax);
        }
    }

    private void LateUpdate()
    {
        if (active)
        {
            // The camera orbits camDistance behind the focal point, turned by pitch currentY and
            // yaw currentX. LateUpdate lets it follow after the bus has moved this frame.
            dir = new Vector3(0, 0, -camDistance);
            Quaternion rot = Quaternion.Euler(currentY, currentX, 0);
            cameraTrans.position = focalPoint.position + rot * dir;
            cameraTrans.LookAt(focalPoint.position);
        }
    }
}
