/*
 * Settles a finished round once, in Start: it grades the share of kids delivered, shows pass or
 * fail and the letter grade, works out the cash breakdown and adds the net result to
 * GameVariables.PlayerMoney. The round totals come from GameVariables. NumberAnimator later reads
 * the public money fields to animate the report.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusReportScript : MonoBehaviour
{
    public Text PassFail, PossibleEarnings, MissedKidsDeduction, FinesDeduction, GradeBonus, NetProfit, GradeLabel;

    public GameObject NextRoundBtn;

    public int kidValue;

    public int gradeMultiplier;
    public Color failColor;
    public Color passColor;

    /// <summary>
    /// Order matters: DetermineGrade's 0 to 5 result is cast straight to this enum, so F must stay
    /// 0 and APLUS must stay 5.
    /// </summary>
    enum Grades
    {
        F,D,C,B,A,APLUS
    };

    public int maxCash = 0; // pos number
    public int deduction_MissedKids = 0;
    public int deduction_Fines = 0;
    public int addition_GradeBonus = 0; //pos number
    public int netCash = 0;
    public bool netCashIsPositive;
    public int FinalCash;

    // Start is called before the first frame update
    void Start()
    {
        int grade = DetermineGrade();

        // Only grade 0 counts as a fail, and both branches enable the next-round button.
        switch (grade)
        {
            case 0: //if the player failed to do their job
                PassFail.text = "FAILED";
                PassFail.color = failColor;
                NextRoundBtn.SetActive(true);
                break;
            default:
                PassFail.text = "PASSED";
                PassFail.color = passColor;
                NextRoundBtn.SetActive(true);
                break;
        }

        maxCash = GameVariables.TotalNumberOfKids * kidValue;
        // Kids hit and kids never picked up each cost a full kidValue. With 20 kids, 3 left and 1
        // hit at a kidValue of 10, maxCash is 200 and this deduction is 40.
        deduction_MissedKids = (GameVariables.KidsHit + GameVariables.KidsLeft) * kidValue;
        deduction_Fines = 0;  
        addition_GradeBonus = grade * gradeMultiplier;
        Debug.Log("maxCash: "+maxCash + "\naddition_GradeBonus: "+ addition_GradeBonus + "\ndeduction_MissedKids: " + deduction_MissedKids+"\ndeduction_Fines: "+ deduction_Fines);
        // Net is maxCash plus the bonus minus both deductions. Continuing the example, 16 of 20
        // delivered is a B (3), so with a gradeMultiplier of 10 the net is 200 + 30 - 40 - 0 =
        // 190.
        netCash = maxCash;
        netCash += addition_GradeBonus;
        netCash -= deduction_MissedKids;
        netCash -= deduction_Fines;

        Debug.Log("netcash: "+netCash);
        FinalCash = netCash;//animation text

        
        Grades letterGrade = (Grades)grade;
        string stringGrade = letterGrade.ToString();
        // APLUS is shown as "A+".
        if(letterGrade != Grades.APLUS)
        {
            GradeLabel.text = stringGrade;
        }
        else//if the player gets an A+
        {
            GradeLabel.text = "A+";
        }

        // Start runs once per instance, so the round's net is banked once, and a negative net
        // lowers the balance.
        GameVariables.PlayerMoney += netCash;
        

    }

    int DetermineGrade()
    {
        int numberOfKidsDroppedOff = GameVariables.TotalNumberOfKids-GameVariables.KidsLeft-GameVariables.KidsHit;
        int totalNumber = GameVariables.TotalNumberOfKids;

        float quotientOfKids = (float)numberOfKidsDroppedOff / totalNumber;
        int percentageOfKidsDroppedOff = Mathf.CeilToInt(quotientOfKids * 100);
        // When every kid was dropped off the quotient is 1, and A+ is returned before the
        // percentage is bucketed.
        if ((int)quotientOfKids == 1) //give an A+
        {
            return 5;
        }
        // Otherwise the rounded-up percentage is bucketed by tens: about 85% gives 8, a B, and 60
        // to 69 gives a D. Anything under 60 falls to 0, a fail.
        switch((percentageOfKidsDroppedOff)/10)
        {
            case 9:
                return 4; //gets an A
            case 8:
                return 3; // get a B
            case 7:
                return 2; // get a C
            case 6:
                return 1; // get a D
            default:
                return 0;
        }
    }

    public void IncrementDifficulty()
    {
        GameVariables.Dificulty++;
    }

    public void ResetDifficulty()
    {
        GameVariables.Dificulty = 0;
    }

}
