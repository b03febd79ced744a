/*
 * Tracks the bus's free seats, boards kids that stay inside its trigger, empties on drop-off and
 * detaches stacked body layers as physics debris. Awake sets seats and camera distance from
 * GameVariables.Dificulty, and Update derives the kid count from seats left and mirrors it into
 * GameVariables. Boarding stops at zero seats until something sets canPickUp again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BusManager : MonoBehaviour
{
    public int difficulty;

    [Header("Bus")]
    [Range(4, 100)] public float pickUpAreaSize;
    public int[] MasterSeatTotal;
    public float[] cameraDistanceByDifficulty;
    public int currentKids;
    public bool busFull;
    public BusUIManager busm; //this is the manager for the UI
    public CarController CarCont;
    public CameraController camController;

    [Header("UI")]
    BoxCollider pickUpCollider;

    public List<GameObject> busLayers = new List<GameObject>();
    public float layerBlastOffForce = 100f;
    public int seatsLeft = 10;
    public bool canPickUp = true;

    void Awake()
    {
        // MasterSeatTotal is indexed directly by difficulty, so it needs an entry for every
        // difficulty used.
        GameVariables.TotalSeats = MasterSeatTotal[GameVariables.Dificulty];
        seatsLeft = GameVariables.TotalSeats;

        // Difficulties above 3 reuse index 3, so cameraDistanceByDifficulty needs at least four
        // entries.
        if (GameVariables.Dificulty <= 3)
            camController.camDistance = cameraDistanceByDifficulty[GameVariables.Dificulty];
        else
            camController.camDistance = cameraDistanceByDifficulty[3];
    }

    private void Update()
    {
        // With 10 total seats and 7 left, 3 kids are on board.
        currentKids = GameVariables.TotalSeats - seatsLeft;
        GameVariables.CurrentKidsOnBus = currentKids;
        if (busFull)
            busm.busIzFull = true;
    }

    //this function is for the dropbox: when the bus collides with it, it will restart the round, empty the bus of kids etc.
    public void DropOffAndEmptyBus()
    {
        busm.UpdatePickup(); // notifies player score
        currentKids = 0;
        GameVariables.CurrentKidsOnBus = currentKids;
        // Refilling seatsLeft makes Update report zero kids from the next frame on.
        seatsLeft = GameVariables.TotalSeats;

        busm.ResetBus();
        busFull = false;
    }

    /// <summary>
    /// Runs every physics step while a collider overlaps, so each step with a Kid in range and a
    /// free seat boards one more kid.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (canPickUp)
        {
            if (other.gameObject.tag == "Kid")
            {
                Debug.Log("Theres a kid in range");

                if (seatsLeft > 0)
                {
                    other.gameObject.GetComponent<KidScript>().GetPickedUp();
                    seatsLeft--;
                    busm.AddKidToUI();

                    // The pickup that takes the last seat marks the bus full and blocks further
                    // boarding.
                    if (seatsLeft == 0)
                    {
                        busFull = true;
                        canPickUp = false;

                        Debug.Log("IM FULL!");
                    }
                }
                else
                {
                    if (seatsLeft == 0)
                    {
                        busFull = true;
                        canPickUp = false;

                        Debug.Log("IM FULL!");
                    }
                }
            }
        }
    }

    public IEnumerator Delay(int layer, float delay)
    {
        yield return new WaitForSeconds(delay);
        BlastLayerOff(layer);
    }

    public void BlastLayerOff(int layer)
    {
        // The added Rigidbody hands the unparented layer to physics; it is pushed up and to its
        // left with a spin and destroyed after 10 seconds, its second child after 3.
        Rigidbody rb = busLayers[layer].AddComponent<Rigidbody>();
        GameObject layerObject = busLayers[layer];

        rb.mass = 10f;
        layerObject.transform.parent = null;
        layerObject.tag = "Debre";
        layerObject.transform.GetChild(1).gameObject.SetActive(true);
        Destroy(layerObject.transform.GetChild(1).gameObject, 3f);
        rb.AddRelativeForce((Vector3.up - Vector3.right).normalized * layerBlastOffForce);
        rb.AddTorque(Vector3.right * 750f);

        busm.Minus10Anim.SetTrigger("Fade Out");
        busm.openSeats.text = seatsLeft.ToString();
        Destroy(layerObject, 10f);
        busLayers.RemoveAt(0);

        camController.camDistance = cameraDistanceByDifficulty[Mathf.Min(GameVariables.Dificulty, 3)];
        
    }

    /// <summary>
    /// Detaches the first listed layer without physics and destroys it after delay; untagging it
    /// keeps it out of Bus and Debre root-tag checks.
    /// </summary>
    public void DeleteTopLayer(float delay)
    {
        GameObject layerObject = busLayers[0];
        layerObject.transform.parent = null;
        layerObject.tag = "Untagged";
        Destroy(layerObject, delay);
        busLayers.RemoveAt(0);
    }
}
