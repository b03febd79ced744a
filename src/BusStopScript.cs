/*
 * While a bus slower than stopSpeed sits in the stop's trigger, sends each listed kid toward it
 * with its list index and re-enables pickup; leaving the trigger disables pickup and halts the
 * kids.
 */
using System.Collections.Generic;
using UnityEngine;

public class BusStopScript : MonoBehaviour
{
    public float stopSpeed = 1f;

    public List <KidScript> kidList = new List<KidScript>();

    private void Update()
    {
        // With exactly one child left, that child is destroyed.
        if (transform.childCount == 1)
        {
            Destroy(transform.GetChild(0).gameObject);
        }
    }

    public void TellKidsGoToBus(Transform busTransform)
    {
        // A bus with no seats left makes the kids stop moving instead of heading to it.
        if (busTransform.root.GetComponent<BusManager>().seatsLeft > 0)
        {
            for (int i = 0; i < kidList.Count; i++)
            {
                kidList[i].GoToBus(busTransform, i);
            }
        }
        else
        {
            for (int i = 0; i < kidList.Count; i++)
            {
                kidList[i].moveToBus = false;
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Bus")
        {
            // Speed comes from the Rigidbody on the collider's root, which must also carry the
            // BusManager.
            if (other.transform.root.GetComponent<Rigidbody>().velocity.magnitude < stopSpeed)
            {
                TellKidsGoToBus(other.gameObject.transform.root);
                other.transform.root.GetComponent<BusManager>().canPickUp = true;
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Bus")
        {
            other.transform.root.GetComponent<BusManager>().canPickUp = false;

            for (int i = 0; i < kidList.Count; i++)
            {
                kidList[i].moveToBus = false;
            }
        }
    }
}
