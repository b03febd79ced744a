using UnityEngine;

/// <summary>
/// Static fields outlive scene loads and keep their values until code changes them.
/// </summary>
public class GameVariables
{
    public static int Dificulty; //this number is used in the build and stories scripts. this will be changed to make the game get harder
    public static int TotalNumberOfKids;
    public static int KidsDroppedOff; //+1 to this var when the kids are dropped off successfully (so an if statement will play out in the dropoff script)
    /// <summary>
    /// KidsLeft 99 and TotalSeats 10 only hold until KidSpawner and BusManager overwrite them in
    /// Awake.
    /// </summary>
    public static int KidsLeft = 99; //this is for the amount of children left in the level. Decreased when you drop off
    public static int TotalSeats = 10; //total number of seats: based on bus/difficulty?
    public static int CurrentKidsOnBus; //this var will display the total number of kids on the bus
    public static int PlayerMoney; //this is used in the skin shop script as a check
    public static int KidsHit; //This is how many kids were hit in a play
}
