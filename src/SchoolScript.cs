/*
 * Handles the drop-off zone at the school. While a bus sits in the trigger below stopSpeed, its
 * kids move from the to-pick-up count to the dropped-off count and the bus is emptied.
 */
using UnityEngine;

public class SchoolScript : MonoBehaviour
{
    public float stopSpeed;
    public KidSpawner kidSpawner;
    public BusUIManager busm;

    void Start()
    {
        GameVariables.KidsLeft = GameVariables.TotalNumberOfKids;
    }

    public void DropKidsOff(GameObject bus)
    {
        busm.UpdatePickup();
        // Both counts read currentKids before DropOffAndEmptyBus runs, so this order must be kept.
        GameVariables.KidsLeft = GameVariables.KidsLeft - bus.GetComponent<BusManager>().currentKids;
        GameVariables.KidsDroppedOff = GameVariables.KidsDroppedOff + bus.GetComponent<BusManager>().currentKids;

        bus.GetComponent<BusManager>().DropOffAndEmptyBus();
        busm.UpdatePickup();
        busm.ADDSeatsAnim.SetBool("Fade Out", true);


    }

    /// <summary>
    /// This fires every physics step while the bus is inside, so drop-off repeats for as long as
    /// the bus stays slow.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Bus")
        {
            if (other.transform.root.GetComponent<Rigidbody>().velocity.magnitude < stopSpeed)
            {
                DropKidsOff(other.transform.root.gameObject);
                Debug.Log("Dropping the kids off");
            }
            else
            {
                Debug.Log("Too fast");
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Bus")
        {
            busm.ADDSeatsAnim.SetBool("Fade Out", false);
        }
    }
}
