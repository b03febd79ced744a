/*
 * Each physics step, places the tire mesh at its WheelCollider's contact height and turns it to
 * the steer angle.
 */
using UnityEngine;

public class TireToWheel : MonoBehaviour
{
    public WheelCollider wheelCollider;

    private void Awake()
    {
        if (wheelCollider == null)
        {
            // Without an assigned collider, falls back to a WheelCollider on this object or a
            // parent.
            wheelCollider = GetComponentInParent<WheelCollider>();
        }
    }

    private void FixedUpdate()
    {
        UpdateWheelHeight(transform, wheelCollider);
    }

    private void UpdateWheelHeight(Transform wheelTransform, WheelCollider collider)
    {
        Vector3 pos = wheelTransform.localPosition;

        WheelHit hit;

        if (collider.GetGroundHit(out hit))
        {
            float y = collider.transform.InverseTransformPoint(hit.point).y;
            pos.y = y + collider.radius;
        }
        else
        {
            // Airborne, the tire eases 5% per step toward full suspension droop.
            pos = Vector3.Lerp(pos, -Vector3.up * collider.suspensionDistance, 0.05f);
        }

        wheelTransform.localPosition = pos;
        wheelTransform.localRotation = Quaternion.Euler(0, collider.steerAngle, 90);
    }
}
