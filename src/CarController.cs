using UnityEngine;
using UnityEngine.UI;

public class CarController : MonoBehaviour
{
    public enum DriveMode { Front, Rear, All };

    public Transform centerOfGravity;

    [Header("Car Attributes")]
    [Range(0, 45)] public float turnRadius = 6f;
    public float boostForce = 10f;

    //turning, motor (forward), and brake forces.
    public float slowdownspeed = 10f;

    public float torque = 25f, brakeTorque = 100f;

    //The actual turning force is calculated as a ratio between max RPM and the current forward velocity, multiplied by a slide coefficient to ensure that the
    //vehicle is sliding less when driving at higher speed. This ratio allows you to set a high slide coefficient without causing the car to wobble back and forth
    //at lower speed. Useful! (The drift can also be changed while sliding around the corner.)

    //traction or drift amount, sliding or grip when drifting
    [Range(0, 0.9f)] public float drift = 0.1f;

    [Range(0.5f, 1)] public float brakeSlide = 0.8f;

    //anti-roll stabilizer
    public float AntiRoll = 20000.0f;

    //maxSpeed on flat ground
    public float maxSpeed = 10f;

    //RPM
    public float idealRPM = 500f;
    public float maxRPM = 1000f;

    //all 4 wheels of the vehicle
    [Header("Wheels")]
    public WheelCollider wheelFR;
    public WheelCollider wheelFL;
    public WheelCollider wheelRR;
    public WheelCollider wheelRL;

    public Text speedText;

    public bool bb = true;

    public GameObject boostParticle;
    public DriveMode driveMode = DriveMode.Rear;

    WheelFrictionCurve NormalCurve;
    WheelFrictionCurve SlideCurve;
    WheelFrictionCurve BrakeCurve;

    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // The marker's localPosition is used as a rigidbody-local offset, so it should be a direct
        // child of the bus.
        rb.centerOfMass = centerOfGravity.localPosition;
        NormalCurve = wheelRL.sidewaysFriction;
        // WheelFrictionCurve is a struct, so these are copies. Changing their stiffness leaves
        // NormalCurve untouched.
        SlideCurve = NormalCurve;
        BrakeCurve = NormalCurve;
        SlideCurve.stiffness = drift;
        BrakeCurve.stiffness = brakeSlide;
    }

    public float Speed()
    {
        // rpm × 60 gives turns per hour, each turn is 2πr metres, /1000 converts metres to km, and
        // ×0.621 converts km to miles. With radius 0.5 at 500 rpm this gives about 59.
        return wheelRR.radius * 2 * Mathf.PI * wheelRR.rpm * 60 / 1000 * 0.621f;
    }

    public float Rpm()
    {
        return wheelRL.rpm;
    }

    void FixedUpdate()
    {
        //showing current speed on the UI
        if (speedText != null)
            speedText.text = "Speed: " + Speed().ToString("f0") + " mp/h";

        //limits the rigidbody speed to the maxspeed
        if (rb.velocity.magnitude > maxSpeed)
            rb.velocity = Vector3.ClampMagnitude(rb.velocity, maxSpeed);

        //sets the torque (brakes and direction) to move the wheels
        var inputTorque = (Input.GetAxis("Vertical") * torque);
        var driveTorque = Input.GetButton("Brake") ? 0 : inputTorque;

        //this is the lerping function that approaches the maxRPM based on how far the speed is to the max speed (closely related to our ratio concept for the turning)
        if (Mathf.Abs(wheelRL.rpm) < idealRPM)
        {
            // With full input and torque 25, idealRPM 500 and 250 rpm give driveTorque =
            // Lerp(2.5, 25, 0.5) = 13.75.
            driveTorque = Mathf.Lerp(driveTorque / 10, driveTorque, (Mathf.Abs(wheelRL.rpm)) / idealRPM);
        }
        else
        {
            // At 750 rpm with maxRPM 1000 the torque is halved. Lerp clamps t, so from maxRPM
            // upward it is 0.
            driveTorque = Mathf.Lerp(driveTorque, 0, (Mathf.Abs(wheelRL.rpm) - idealRPM) / (maxRPM - idealRPM));
        }

        // Swapping the two wheels flips both the travel difference and the force sign, so the pair
        // order does not matter.
        DoRollBar(wheelFR, wheelFL);
        DoRollBar(wheelRR, wheelRL);

        //the inputs ai want to have; the horizontal is for steering, vertical is forward and backward movement on the specific wheel
        wheelFR.steerAngle = Input.GetAxis("Horizontal") * turnRadius;
        wheelFL.steerAngle = Input.GetAxis("Horizontal") * turnRadius;

        // if is rear, animate front wheel, if not, give torque. otherwise make it 0 (depending on drive mode)
        wheelFR.motorTorque = (driveMode == DriveMode.Rear) ? 0 : driveTorque;
        wheelFL.motorTorque = (driveMode == DriveMode.Rear) ? 0 : driveTorque;

        // if isFront, rotate wheel, if not go 0

        wheelRR.motorTorque = (driveMode == DriveMode.Front) ? 0 : driveTorque;
        wheelRL.motorTorque = (driveMode == DriveMode.Front) ? 0 : driveTorque;

        //when the inputs are beyond these borders, ie press the left option, rb.velocity checks if you are going left or right and then applies torque to that wheel,
        //not necesarily making the entire vehicle turn
        if (Input.GetButton("Brake"))
        {
            float velocityLeft = (transform.InverseTransformDirection(rb.velocity).x) * (transform.rotation.y);
            float velocityUp = (transform.InverseTransformDirection(rb.velocity).z) * (transform.rotation.y);
            wheelFR.brakeTorque = brakeTorque;
            wheelFL.brakeTorque = brakeTorque;
            wheelRR.brakeTorque = brakeTorque;
            wheelRL.brakeTorque = brakeTorque;
            driveTorque = 0;
            wheelRR.sidewaysFriction = BrakeCurve;
            wheelRL.sidewaysFriction = BrakeCurve;
        }
        else
        {
            wheelFR.brakeTorque = 0;
            wheelFL.brakeTorque = 0;
            wheelRR.brakeTorque = 0;
            wheelRL.brakeTorque = 0;
            wheelRR.sidewaysFriction = NormalCurve;
            wheelRL.sidewaysFriction = NormalCurve;
        }

        //this little boy calculates the control for when you want to drift to the right and to turn the thing around quickly: like there is a second wheel behind it counter to the steering direction
        // mathematically, it jsut flips it on its head.
        if (Input.GetButton("Drift"))
        {
            // This sits after the brake branch, so drift friction overrides both the brake and
            // normal curves on the rear wheels.
            wheelRR.sidewaysFriction = SlideCurve;
            wheelRL.sidewaysFriction = SlideCurve;
            // Drift replaces the steer angle set above with h·r·(1 − 1.1), a tenth of it turned the
            // other way. turnRadius 6 at full right input gives -0.6°.
            wheelFR.steerAngle = Input.GetAxis("Horizontal") * turnRadius + (-Input.GetAxis("Horizontal") * 1.1f * turnRadius);
            wheelFL.steerAngle = Input.GetAxis("Horizontal") * turnRadius + (-Input.GetAxis("Horizontal") * 1.1f * turnRadius);
        }

        if (Input.GetButton("Boost"))
        {
            rb.AddRelativeForce(Vector3.forward * boostForce);
            // This is looked up every physics step. The particle system must sit on or under
            // boostParticle.
            boostParticle.GetComponentInChildren<ParticleSystem>().Play();
        }
        else
        {
            boostParticle.GetComponentInChildren<ParticleSystem>().Stop();
        }
    }

    void DoRollBar(WheelCollider WheelL, WheelCollider WheelR)
    {
        WheelHit hit;
        var travelL = 1.0f;
        var travelR = 1.0f;

        var groundedL = WheelL.GetGroundHit(out hit);
        if (groundedL)
        {
            // Travel runs from 0 at full compression to 1 at full extension. An airborne wheel
            // counts as 1.
            travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;
        }

        var groundedR = WheelR.GetGroundHit(out hit);
        if (groundedR)
        {
            travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;

        }

        // travelL 0.3 and travelR 0.7 with AntiRoll 20000 give −8000. The left side is pushed up
        // by 8000 and the right side down by 8000.
        var antiRollForce = (travelL - travelR) * AntiRoll;

        if (groundedL)
        {
            rb.AddForceAtPosition(WheelL.transform.up * -antiRollForce,
                WheelL.transform.position);
        }

        if (groundedR)
        {
            rb.AddForceAtPosition(WheelR.transform.up * antiRollForce,
                WheelR.transform.position);
        }
    }
}
