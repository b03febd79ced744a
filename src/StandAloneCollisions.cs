/*
 * Schedules its own destruction after despawnTime the first time a Bus- or Debre-rooted object
 * hits it faster than 1 unit per second; canBreak stops repeat scheduling.
 */
using UnityEngine;

public class StandAloneCollisions : MonoBehaviour //things like cones, trees, trash cans
{
    public float despawnTime;
    bool canBreak = true;

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.transform.root.tag == "Bus" || collision.gameObject.transform.root.tag == "Debre")
        {
            if (collision.relativeVelocity.magnitude > 1f && canBreak == true)
            {
                canBreak = false;
                Destroy(gameObject, despawnTime);
            }
        }
    }
}
