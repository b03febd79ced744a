/*
 * Breaks the object when hit by a Bus- or Debre-rooted collider, replacing it with
 * destroyedVersion. In collision mode the hit must beat busSpeedToBreak and the pieces'
 * rigidbodies are scattered away from the hitter; in trigger mode any touch swaps it without
 * pushing pieces. canBreak guards against breaking twice.
 */
using UnityEngine;

//this is for barriers and destructable objects that don't block the bus after being destroyed
public class isDestructable : MonoBehaviour
{
    public GameObject destroyedVersion;
    public bool isTrigger;
    public float busSpeedToBreak = 1f;
    public float breakPushForce = 10000f;

    bool canBreak = true;

    void DestroyThis(Collision busCollision)
    {
        canBreak = false;
        GameObject destroyedObj = Instantiate(destroyedVersion, transform.position, transform.rotation);
        Rigidbody[] rbPieces = destroyedObj.GetComponentsInChildren<Rigidbody>();

        // Pieces are pushed along the line from the hitter to this object, scaled by impact speed:
        // breakPushForce 10000 at 2 units per second gives 20000 per piece.
        Vector3 forceDir = (transform.position - busCollision.transform.position).normalized;

        foreach (Rigidbody piece in rbPieces)
        {
            piece.AddForce(forceDir * breakPushForce * busCollision.relativeVelocity.magnitude);
        }

        Destroy(gameObject);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.transform.root.tag == "Bus" || collision.gameObject.transform.root.tag == "Debre")
        {
            if (isTrigger == false)
            {
                if (collision.relativeVelocity.magnitude > busSpeedToBreak && canBreak == true)
                {
                    DestroyThis(collision);
                }
            }
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (isTrigger == true)
        {
            if (col.gameObject.transform.root.tag == "Bus" || col.gameObject.transform.root.tag == "Debre")
            {
                if (canBreak == true)
                {
                    canBreak = false;
                    // Destroy takes effect at the end of the frame, so the replacement spawn after
                    // it still runs.
                    Destroy(gameObject);
                    Instantiate(destroyedVersion, transform.position, transform.rotation);
                }
            }
        }
    }
}
