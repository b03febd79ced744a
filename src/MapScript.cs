using UnityEngine;

/// <summary>
/// The Map button swaps between the mini map and the big map; only one border is ever active.
/// </summary>
public class MapScript : MonoBehaviour
{

    public GameObject MiniMapBorder, BigMapBorder;

    bool BigMapIsActive;

    // Start is called before the first frame update
    void Start()
    {
        MiniMapBorder.SetActive(true);
        BigMapBorder.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //pressing M will bring up or close the active map.
        if (Input.GetButtonDown("Map"))
        {
            ToggleBigMap();
        }
    }

    void ToggleBigMap()
    {
        if (BigMapIsActive)
        {
            BigMapIsActive = false;
            BigMapBorder.SetActive(false);
            MiniMapBorder.SetActive(true);
        }
        else
        {
            BigMapIsActive = true;
            BigMapBorder.SetActive(true);
            MiniMapBorder.SetActive(false);
        }
    }
}
