/*
 * Drives the in-bus HUD: seat, pickup, on-bus and money counters, a row of seat slots coloured as
 * kids board, and the overlay animator flags. AddKidToUI runs per boarding kid and marks the next
 * free slot. On difficulty 2 or lower, every tenth kid counts as a filled level, which flips the
 * overlay animator and refills the free-slot list. ResetBus restores flags, colours and sprite,
 * and busIzFull is a one-shot flag consumed in FixedUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BusUIManager : MonoBehaviour
{
    [Header("The Bus Overlay Animator")]
    public Animator OverAnim;
    public Animator Minus10Anim, ADDSeatsAnim;

    [Header("Current Kids on Level")]
    public int kidsOnLevel = 0;

    [Header("Sprites To Change The Overlay")]
    public Sprite higherBusOverlay;
    public Image BusOverlayBase;
    public Sprite OriginalOverlay;

    [Header("All The Text UI For Information")]
    public Text openSeats;
    public Text pickUp;
    public Text Money;
    public Text KidsInBus;
    public GameObject fullText;

    [Header("BUS")]
    public BusManager bm;
    public bool busIzFull = false;

    [Header("List of Color Slots")]
    public List<GameObject> slotsMain = new List<GameObject>();
    /// <summary>
    /// Free slots are consumed from the front by AddKidToUI and refilled from slotsMain.
    /// </summary>
    public List<GameObject> slotsActive = new List<GameObject>();


    // Start is called before the first frame update
    void Start()
    {
        KidsInBus.text = "0";
        slotsActive.AddRange(slotsMain);
        OverAnim.SetBool("BottomFull", false);   
        OverAnim.SetBool("ResetBus", false);
        OverAnim.SetBool("BusIsFull", false);   
        OverAnim.SetBool("LevelFull", false);
        Money.text = "$" + GameVariables.PlayerMoney.ToString();

    }

    void FixedUpdate()
    {
        pickUp.text = GameVariables.KidsLeft.ToString();     
        if (busIzFull)
        {
            fullText.SetActive(true);
            RedColor();
            // The flag is cleared after one pass, so the full warning and red slots are applied
            // once each time it is set.
            busIzFull = false;
        }
    }

    public void ResetBus()
    {
        OverAnim.SetBool("BottomFull", false);   
        OverAnim.SetBool("ResetBus", false);
        OverAnim.SetBool("BusIsFull", false);   
        OverAnim.SetBool("LevelFull", false);


        WhiteColor();
        BusOverlayBase.sprite = OriginalOverlay;
        fullText.SetActive(false);
        openSeats.text = bm.seatsLeft.ToString();
        fullText.SetActive(false);
        busIzFull = false;
        KidsInBus.text = "0";

    }

    public void AddKidToUI()
    {
        kidsOnLevel += 1;
        // slotsActive must hold at least one slot here, or the index throws.
        slotsActive[0].GetComponent<Image>().color = Color.green;
        slotsActive.RemoveAt(0);

        openSeats.text = bm.seatsLeft.ToString();
        pickUp.text = GameVariables.KidsLeft.ToString();
        KidsInBus.text = GameVariables.CurrentKidsOnBus.ToString();

        // At ten kids there are three cases, all limited to difficulty 2 or lower. If BottomFull
        // is not yet set, the first level is filled and BottomFull is set. If it is already set, a
        // further level pulses LevelFull. If the bus is flagged full, the slots turn red. Each
        // case resets the count and refills the free slots.
        if (kidsOnLevel >= 10 && !busIzFull && !OverAnim.GetBool("BottomFull") && GameVariables.Dificulty <= 2)
        {
            Debug.Log("ANIMATE? Wrong one");
            OverAnim.SetBool("BottomFull", true);
            kidsOnLevel = 0;
            slotsActive.AddRange(slotsMain);
            // Invoke finds the method by name, so renaming WhiteColorSprite breaks this without a
            // compile error. The whitening and the sprite swap happen 2 seconds later.
            Invoke("WhiteColorSprite", 2);
        }


        else if (kidsOnLevel >= 10 && !busIzFull && OverAnim.GetBool("BottomFull") && GameVariables.Dificulty <= 2)
        {
            Debug.Log("ANIMATE? CORRECT ONE");
            OverAnim.SetBool("LevelFull", true);
            kidsOnLevel = 0;
            slotsActive.AddRange(slotsMain);
            Invoke("WhiteColorSprite", 2);
            // LevelFull is cleared after 1 second, so it acts as a short pulse.
            Invoke("setLevelEmpty", 1f);
        }

        else if (kidsOnLevel >= 10  && busIzFull && GameVariables.Dificulty<= 2)
        {
            fullText.SetActive(true);
            RedColor();
            kidsOnLevel = 0;
            slotsActive.AddRange(slotsMain);
        }




    }

    void WhiteColor()
    {
        foreach (GameObject slot in slotsActive)
        {
          slot.GetComponent<Image>().color = Color.white;
        }
    }
    /// <summary>
    /// Unlike WhiteColor, this also swaps in the taller overlay sprite, and ResetBus puts
    /// OriginalOverlay back.
    /// </summary>
    void WhiteColorSprite()
    {
        foreach (GameObject slot in slotsActive)
        {
            slot.GetComponent<Image>().color = Color.white;
        }
        BusOverlayBase.sprite = higherBusOverlay;
    }


    void setLevelEmpty()
    {
        OverAnim.SetBool("LevelFull", false);
    }

    void RedColor()
    {
        foreach (GameObject slot in slotsActive)
        {
            slot.GetComponent<Image>().color = Color.red;
        }
    }

    public void UpdatePickup()
    {
        pickUp.text = GameVariables.KidsLeft.ToString();
        // The list is cleared before refilling, so it matches slotsMain exactly instead of keeping
        // the leftovers AddKidToUI would append to.
        slotsActive.Clear();
        slotsActive.AddRange(slotsMain);
        ADDSeatsAnim.GetComponent<Text>().text = "Reset";
    }
}
