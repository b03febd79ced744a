using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example host as a player would, each time from a fresh start of the program.
static class Play
{
    public static string Start()
    {
        GameVariables.Dificulty = 0;
        GameVariables.TotalNumberOfKids = 0;
        GameVariables.KidsDroppedOff = 0;
        GameVariables.KidsLeft = 99;
        GameVariables.TotalSeats = 10;
        GameVariables.CurrentKidsOnBus = 0;
        GameVariables.PlayerMoney = 0;
        GameVariables.KidsHit = 0;
        return Host.Start();
    }

    public static string Run(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
            screen = Host.Run(command);
        return screen;
    }

    // From the menu through the instructions into the level.
    public static string Enter() => Run("click Play", "wait 0.02 Submit", "wait 0.02 Submit", "wait 0.02 Submit", "wait 1.1");

    public static string Level(int difficulty)
    {
        Start();
        GameVariables.Dificulty = difficulty;
        return Enter();
    }

    // The report after a round that left these counts, loaded by index as the level's fade loads it.
    public static string Report(int totalKids, int kidsLeft, int kidsHit, int money = 0)
    {
        Start();
        GameVariables.PlayerMoney = money;
        GameVariables.TotalNumberOfKids = totalKids;
        GameVariables.KidsLeft = kidsLeft;
        GameVariables.KidsHit = kidsHit;
        Engine.LoadScene(2);
        return Run("wait 0.02");
    }

    // The text of a label on the screen, or null where it is not shown.
    public static string Text(string screen, string name) => Regex.Match(screen, "^" + name + ": \"(.*)\"", RegexOptions.Multiline) is var m && m.Success ? m.Groups[1].Value : null;

    public static string Colour(string screen, string name) => Regex.Match(screen, "^" + name + ": (?:\".*\" )?(RGBA.*?)( \\[|$)", RegexOptions.Multiline).Groups[1].Value;

    public static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    public static T Get<T>() where T : Object => Object.FindObjectOfType<T>();

    public static Vector3 Bus => Obj("Bus").transform.position;

    // The kid groups from the south, with their kids.
    public static BusStopScript[] Stops => Engine.Objects.Select(g => g.GetComponent<BusStopScript>()).Where(s => s != null && s.transform.childCount > 1).OrderBy(s => s.transform.position.z).ToArray();

    public static int Kids(BusStopScript stop) => stop.GetComponentsInChildren<KidScript>().Length;

    // Stops at the southernmost group until its kids have boarded; gives how many they were.
    public static int BoardFirstGroup()
    {
        BusStopScript stop = Stops[0];
        int kids = Kids(stop);
        DriveTo(stop.transform.position.z);
        Run("wait 2");
        return kids;
    }

    // Drives north until the bus is level with z, then brakes to a stop.
    public static string DriveTo(float z)
    {
        while (Bus.z < z - 1)
            Run("wait 0.1 Vertical=1");
        return Run("wait 0.2 Brake");
    }
}
