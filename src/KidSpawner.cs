using System.Collections.Generic;
using UnityEngine;

public class KidSpawner : MonoBehaviour
{
    //markerHeight is the height that the marker over the kids head will be
    public float markerHeight = 20f;
    public float blastDelay = 2f;

    public List<Transform> MasterBusStops = new List<Transform>();
    List<Transform> currentBusStops = new List<Transform>();

    public KidGroup[] kidGroup;
    /// <summary>
    /// The values are indices into kidGroup, not counts. The array length is how many groups spawn.
    /// </summary>
    int[] kidConfig; //the number of groups to spawn
    public GameObject markerObject;

    BusManager busManager;
    public BusUIManager busm;

    private void Awake()
    {
        busManager = FindObjectOfType<BusManager>();
        currentBusStops.AddRange(MasterBusStops);

        // Reads seatsLeft and the camera table that BusManager.Awake sets up.
        SpawnKids(GameVariables.Dificulty);

        // KidsLeft is copied only after SpawnKids has set the total.
        GameVariables.KidsLeft = GameVariables.TotalNumberOfKids;
    }

    public void SpawnKids(int dif)
    {
        //check the difficulty and set the numbers appropriately
        switch (dif)
        {
            case 0://easy
                GameVariables.TotalNumberOfKids = 40;
                kidConfig = new int[] { 2, 2, 2, 2, 3, 3 };
                busm.openSeats.text = busManager.seatsLeft.ToString();
                busManager.camController.camDistance = busManager.cameraDistanceByDifficulty[0];
                break;

            case 1://medium
                GameVariables.TotalNumberOfKids = 35;
                kidConfig = new int[] { 2, 2, 2, 3, 3 };
                busManager.StartCoroutine(busManager.Delay(0, blastDelay));
                // Shows ten more seats until the delayed blast removes a layer and BlastLayerOff
                // writes the real seatsLeft.
                busm.openSeats.text = (busManager.seatsLeft + 10).ToString();
                break;

            case 2://hard
                GameVariables.TotalNumberOfKids = 30;
                kidConfig = new int[] { 1, 1, 2, 2, 3 };
                // Hard drops one layer at once and blasts the next after blastDelay. Extreme drops
                // two layers first.
                busManager.DeleteTopLayer(0f);
                busManager.StartCoroutine(busManager.Delay(0, blastDelay));
                busm.openSeats.text = (busManager.seatsLeft + 10).ToString();
                break;

            case 3://extreme
                GameVariables.TotalNumberOfKids = 20;
                // Index 3 is used, so kidGroup needs at least four entries. Seven groups need at
                // least seven bus stops.
                kidConfig = new int[] { 2, 2, 1, 0, 1, 0, 3 };
                busManager.DeleteTopLayer(0f);
                busManager.DeleteTopLayer(0f);
                busManager.StartCoroutine(busManager.Delay(0, blastDelay));
                busm.openSeats.text = (busManager.seatsLeft + 10).ToString();
                break;
            default:
                break;
        }
        //this randomly picks bus stops and uses the randomly picked number to spawn a group of those kids there, deleting that group out of the list
        int size = kidConfig.Length;

        for (int i = 0; i < size; i++)
        {
            // Range with ints excludes the upper bound. Removing the picked stop keeps two groups
            // off one stop, so MasterBusStops needs at least kidConfig.Length entries.
            int RandomIndex = Random.Range(0, currentBusStops.Count);
            GameObject kidObject = Instantiate(kidGroup[kidConfig[i]].groupPrefab, currentBusStops[RandomIndex].position, Quaternion.identity);
            // Parented to the group, so the marker goes when the group is destroyed.
            Instantiate(markerObject, currentBusStops[RandomIndex].position + new Vector3 (0f, markerHeight, 0f),Quaternion.identity, kidObject.transform); //this makes the arrow above the head of the kids with the attatched math (kidObject.transform) 
            currentBusStops.RemoveAt(RandomIndex);            
        }
    }
}

[System.Serializable]
public class KidGroup
{
    public int numberInGroup;
    public GameObject groupPrefab;
}
