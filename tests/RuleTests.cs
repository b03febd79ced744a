/*
 * Each test starts the example host fresh through Play's helpers, then sets GameVariables counters
 * or component fields directly. It advances time with wait commands and checks labels, components
 * or the static counters. Level walks from the menu into the level, while Report loads the report
 * scene by index with chosen counts. Because all tests share these statics and one engine,
 * parallel test runs are switched off.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules and branches that the jobs rest on.
public class RuleTests
{
    [Theory]
    [InlineData(20, "A+", "PASSED", 450)]
    [InlineData(19, "A", "PASSED", 390)]
    [InlineData(17, "B", "PASSED", 320)]
    [InlineData(15, "C", "PASSED", 250)]
    [InlineData(13, "D", "PASSED", 180)]
    [InlineData(11, "F", "FAILED", 110)]
    public void GradeAndTheMoneyItAdds(int delivered, string grade, string verdict, int net)
    {
        // Starting with 100 money isolates what the grade adds; for example, 19 delivered leaves
        // KidsLeft at 1, which should show A and end with 490.
        string screen = Report(20, 20 - delivered, 0, 100);
        Assert.Equal(grade, Get<BusReportScript>().GradeLabel.text);
        Assert.Equal(verdict, Text(screen, "PassFail"));
        Assert.Equal(100 + net, GameVariables.PlayerMoney);
    }

    [Fact]
    public void EachTenKidsMarkADeck()
    {
        Level(0);
        var ui = Get<BusUIManager>();
        // Ten kids fill the bottom deck: the BottomFull flag is set and ten slots become active.
        for (int i = 0; i < 10; i++)
            ui.AddKidToUI();
        Assert.True(ui.OverAnim.GetBool("BottomFull"));
        Assert.Equal(10, ui.slotsActive.Count);
        // After 2.1 seconds the overlay is expected to switch to the upper deck, with Slot1
        // coloured white.
        string screen = Run("wait 2.1");
        Assert.Equal("upper deck", ui.BusOverlayBase.sprite.name);
        Assert.Equal(Color.white.ToString(), Colour(screen, "Slot1"));
        for (int i = 0; i < 10; i++)
            ui.AddKidToUI();
        Assert.True(ui.OverAnim.GetBool("LevelFull"));
        // The LevelFull flag is expected to clear within 1.1 seconds.
        Run("wait 1.1");
        Assert.False(ui.OverAnim.GetBool("LevelFull"));
        // Once busIzFull is set, further kids show the full text and add no slot.
        ui.busIzFull = true;
        for (int i = 0; i < 10; i++)
            ui.AddKidToUI();
        Assert.True(ui.fullText.activeInHierarchy);
        Assert.Equal(10, ui.slotsActive.Count);

        // At difficulty 3 the same ten kids set no flag and activate no slot.
        Level(3);
        ui = Get<BusUIManager>();
        for (int i = 0; i < 10; i++)
            ui.AddKidToUI();
        Assert.False(ui.OverAnim.GetBool("BottomFull"));
        Assert.Empty(ui.slotsActive);
        Assert.Equal(0, Engine.errors);
    }

    [Theory]
    [InlineData(CarController.DriveMode.Rear, 250f, 0f, 13.75f)]
    [InlineData(CarController.DriveMode.Front, 750f, 12.5f, 0f)]
    [InlineData(CarController.DriveMode.All, 250f, 13.75f, 13.75f)]
    [InlineData(CarController.DriveMode.Rear, 1200f, 0f, 0f)]
    public void TorqueFollowsTheRpmAndTheDriveMode(CarController.DriveMode mode, float rpm, float front, float rear)
    {
        Level(0);
        var car = Get<CarController>();
        car.maxSpeed = 100;
        car.driveMode = mode;
        // The speed is rpm·π/60, so 250 rpm gives about 13.09 units per second; the second frame
        // applies throttle.
        Get<Rigidbody>().velocity = Vector3.forward * (rpm * Mathf.PI / 60f);
        Run("wait 0.02", "wait 0.02 Vertical=1");
        Assert.Equal(front, car.wheelFL.motorTorque, 2);
        Assert.Equal(rear, car.wheelRR.motorTorque, 2);
    }

    [Theory]
    [InlineData(0, 6, 40, "40", 10f)]
    [InlineData(1, 5, 35, "40", 12f)]
    [InlineData(2, 5, 30, "30", 14f)]
    [InlineData(3, 7, 20, "20", 16f)]
    public void GroupsSpawnByDifficulty(int difficulty, int groups, int kids, string seatsShown, float distance)
    {
        string screen = Level(difficulty);
        // Groups are counted by distinct z, so stops that share a z count once.
        Assert.Equal(groups, Stops.Select(s => s.transform.position.z).Distinct().Count());
        Assert.Equal(kids, GameVariables.KidsLeft);
        // The shown seat count need not match the kid count; difficulty 1 expects "40" with 35
        // kids.
        Assert.Equal(seatsShown, Text(screen, "OpenSeats"));
        Assert.Equal(distance, Get<CameraController>().camDistance);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void AFullBusTakesNoMore()
    {
        Level(0);
        Get<BusManager>().seatsLeft = 2;
        // Only two seats are free, so a stop with more than two kids keeps the rest.
        BusStopScript stop = Stops.First(s => Kids(s) > 2);
        int kids = Kids(stop);
        DriveTo(stop.transform.position.z);
        string screen = Run("wait 2");
        Assert.Equal(kids - 2, Kids(stop));
        Assert.Equal("FULL", Text(screen, "Full"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void NoDropOffWhenTooFast()
    {
        Level(0);
        int kids = BoardFirstGroup();
        // The bus keeps its throttle and never brakes on the way to z 228.
        while (Bus.z < 228)
            Run("wait 0.1 Vertical=1");
        Assert.Equal(0, GameVariables.KidsDroppedOff);
        Assert.Equal(kids, GameVariables.CurrentKidsOnBus);
        // At difficulty 0 the round starts with 40 kids, and none of them should be counted as
        // delivered.
        Assert.Equal(40, GameVariables.KidsLeft);
    }

    [Fact]
    public void NoKidLeftEndsTheRound()
    {
        Level(0);
        GameVariables.KidsLeft = 0;
        Assert.StartsWith("== Report ==", Run("wait 1.1"));
    }

    [Fact]
    public void AnUnknownSoundPlaysNothing()
    {
        Start();
        Run("wait 0.02");
        // "Horn" should produce no sound line, while "Stamping" should play the stamp clip.
        AudioManager.instance.PlaySound2D("Horn");
        Assert.DoesNotContain("sound:", Run("wait 0.02"));
        AudioManager.instance.PlaySound2D("Stamping");
        Assert.Contains("sound: stamp", Run("wait 0.02"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void ASecondAudioManagerGoesAway()
    {
        Start();
        AudioManager first = AudioManager.instance;
        Enter();
        // Pausing and going back to the main menu reloads the menu. The first AudioManager should
        // stay the only one and play the menu theme.
        string screen = Run("wait 0.02 Pause", "click MainMenu", "wait 0.02");
        Assert.Same(first, AudioManager.instance);
        Assert.Single(Engine.Objects, g => g.name == "AudioManager");
        Assert.Contains("playing: menu theme at 1", screen);
        Assert.Equal(0, Engine.errors);
    }
}
