/*
 * Counts report figures up on screen. animateNumber picks one row's Text, its target value from
 * BusReportScript and its prefix sign. Update then moves a single shared counter toward that
 * target each frame, so only the most recently chosen row keeps updating.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberAnimator : MonoBehaviour
{
    [Header("The Special Text Component")]
    [Header("All The Text References")]
    public Text NetCash, GradeBonus, Fines, Dedfromkids, maxCash;
    [Header("assigning check")]
    [SerializeField] Text numberText;
    [Header("Script References")]
    public BusReportScript brs;
    [Header("Animation Time For Numbers")]
    public float animationTime = 4;

    string dollarSign = "$";
    string minusSign = "-";
    string minusDollarSign = "-$";

    float desiredNumber;
    /// <summary>
    /// This field is never written in this class, so it stays 0 and every count starts from 0.
    /// </summary>
    float initalNumber;
    float currentNumber;

    string currentSign;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Number picks the row: 0 final cash, 1 missed kids, 2 fines, 3 grade bonus, 4 maximum cash.
    /// </summary>
    public void animateNumber(int Number)
    {
        switch (Number)
        {
            case 0:
                numberText = NetCash;
                Debug.Log(brs.FinalCash + "b4");
                AddToNumber(brs.FinalCash);
                Debug.Log(brs.FinalCash + "after");
                currentSign = dollarSign;
                break;
            case 1:
                numberText = Dedfromkids;
                AddToNumber(brs.deduction_MissedKids);
                currentSign = minusSign;
                break;
            case 2:
                numberText = Fines;
                AddToNumber(brs.deduction_Fines);
                currentSign = minusDollarSign;
                break;
            case 3:
                numberText = GradeBonus;
                AddToNumber(brs.addition_GradeBonus);
                currentSign = dollarSign;
                break;
            case 4:
                numberText = maxCash;
                AddToNumber(brs.maxCash);
                currentSign = dollarSign;
                break;
            default:
                break;
        }
    }
    public void AddToNumber(float value)
    {
        // This restarts the counter, and the sign and Text chosen by animateNumber take effect on
        // the next Update.
        currentNumber = initalNumber;
        desiredNumber = value;                
    }

    void Update()
    {
        if(currentNumber != desiredNumber)
        {
            if (initalNumber < desiredNumber)
            {
                // The step is proportional to the whole span, so a row reaches its target in about
                // 1/animationTime seconds whatever its size. With animationTime 4, counting 0 to
                // 190 adds 760 per second and ends after about a quarter second, clamped at the
                // target.
                currentNumber += animationTime * Time.deltaTime * (desiredNumber - initalNumber);
                if (currentNumber >= desiredNumber)
                {
                    currentNumber = desiredNumber;
                }
            }
            else
            {
                currentNumber -= animationTime * Time.deltaTime * (initalNumber - desiredNumber);
                if (currentNumber <= desiredNumber)
                {
                    currentNumber = desiredNumber;
                }
            }
            numberText.text = currentSign + currentNumber.ToString("0");

        }

        // The write is repeated so the final value keeps showing after the count stops, and the
        // format "0" rounds to whole numbers.
        numberText.text = currentSign + currentNumber.ToString("0");
    }
}
