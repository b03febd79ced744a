/*
 * Runs the round countdown. Start picks a length from GameVariables.Dificulty, and Update shows
 * the whole seconds left. The text turns to the end colour from 10 seconds, and FadeToBlack is
 * called when time runs out or no kids are left.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerEditor : MonoBehaviour
{
    public Text Timer;

    public FadeManager fm;

    int roundDurationSeconds;
    /// <summary>
    /// Holds the starting length set in Start, and Update does not change it.
    /// </summary>
    public static int currentTimeSeconds;

    public Color timeColorNormal, timeColorEnd;
    float gameStartTime, roundTime;

    public DifficultyManager difMan;
    

    // Start is called before the first frame update
    void Start()
    {
        Timer.color = timeColorNormal;
        gameStartTime = Time.time;

        switch (GameVariables.Dificulty)
        {
            case 0:
                roundDurationSeconds = 130;
                break;
            case 1:
                roundDurationSeconds = 120;
                break;
            case 2:
                roundDurationSeconds = 90;
                break;
            case 3:
                roundDurationSeconds = 85;
                break;
            case 4:
                roundDurationSeconds = 80;
                break;
            case 5:
                roundDurationSeconds = 70;
                break;
            case 6:
                roundDurationSeconds = 70;
                break;
            default:
                // Any difficulty outside 0 to 6 gets 110 seconds.
                roundDurationSeconds = 110;
                break;
        }
        currentTimeSeconds = roundDurationSeconds;
        Timer.text = ("" + currentTimeSeconds);


    }

    // Update is called once per frame
    void Update()
    {
        // Time.time is scaled, so pausing with timeScale 0 also stops the countdown.
        roundTime = Time.time - gameStartTime;
        // Elapsed time is truncated, so with 90 seconds and 85.4 elapsed the display reads 5.
        int roundTimeInt = (int)roundTime;
        int currentTime = roundDurationSeconds - roundTimeInt;

        if(currentTime <= 10)
        {
            Timer.color = timeColorEnd;
        }

        // Fading starts at -1, one second after 0 is shown, and the text stays at 0. After that,
        // FadeToBlack is called again each frame.
        if(currentTime <= -1)
        {
            fm.FadeToBlack();
        }
        else
        {
            Timer.text = ("" + currentTime);
        }

        if(GameVariables.KidsLeft == 0)
        {
            fm.FadeToBlack();
        }
    }
}
