/*
 * Plays the game through the Play helpers. Each test sets up with Start, Level or Report, then
 * drives frames with Run commands (clicks, waits with held inputs, slider moves) and checks the
 * returned screen text, engine state and component fields. Text and Colour read one element of a
 * screen, and the tests take a null from Text to mean that element is not shown. Every test ends
 * by checking that Engine counted no errors, so anything the engine counts as an error fails a
 * test even when its other asserts pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One test a job of shared/jobs.md, played through the example's scenes and commands.
public class JobTests
{
    [Fact]
    public void MenuScreens()
    {
        Start();
        string screen = Run("click Options");
        // Options replaces the title with the volume sliders, which start at 1, and Back brings
        // the title back and removes them.
        Assert.Null(Text(screen, "Title"));
        Assert.Contains("MusicVolume: 1", screen);
        screen = Run("click Back");
        Assert.Equal("School Bus", Text(screen, "Title"));
        Assert.DoesNotContain("MusicVolume", screen);
        screen = Run("click Play");
        // Play hides the Play button and shows the first instruction page instead of loading a
        // level.
        Assert.Null(Text(screen, "Play"));
        Assert.NotNull(Text(screen, "Instructions1"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void MusicPlaysAndTheAudioManagerLivesOn()
    {
        Start();
        Assert.Contains("playing: menu theme at 1", Run("wait 0.02"));
        // The manager taken before Enter must be the same object afterwards, so it survives the
        // scene change and its theme keeps playing.
        AudioManager manager = AudioManager.instance;
        string screen = Enter();
        Assert.StartsWith("== Level ==", screen);
        Assert.Contains("playing: menu theme at 1", screen);
        Assert.Same(manager, AudioManager.instance);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void SlidersSetTheVolumes()
    {
        Start();
        // The field set before Options opens is what the SfxVolume slider shows, and moving that
        // slider writes back to the same field.
        AudioManager.instance.sfxVolumePercent = 0.8f;
        string screen = Run("click Options");
        Assert.Contains("SfxVolume: 0.8", screen);
        Assert.Contains("playing: menu theme at 0.5", Run("slide MusicVolume 0.5"));
        // The played volume is master times music: with the music slider at 0.5, moving the master
        // slider to 0.5 gives 0.5 × 0.5 = 0.25.
        Assert.Contains("playing: menu theme at 0.25", Run("slide MasterVolume 0.5"));
        Run("slide SfxVolume 0.2");
        Assert.Equal(0.2f, AudioManager.instance.sfxVolumePercent);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void InstructionsFadeIntoTheLevel()
    {
        Start();
        Run("click Play");
        // Each Submit, pressed in a 0.02 s frame, turns one instruction page: 1 to 2, then 2 to 3.
        Assert.NotNull(Text(Run("wait 0.02 Submit"), "Instructions2"));
        string screen = Run("wait 0.02 Submit");
        Assert.Null(Text(screen, "Instructions2"));
        Assert.NotNull(Text(screen, "Instructions3"));
        // The third Submit starts the fade but stays in the menu scene, and the level loads within
        // the next 1.1 s.
        Assert.StartsWith("== MainMenu ==", Run("wait 0.02 Submit"));
        Assert.True(Get<FadeManager>().anim.GetBool("Fade"));
        Assert.StartsWith("== Level ==", Run("wait 1.1"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void QuitAndSceneLoads()
    {
        Level(0);
        Run("wait 0.02 Pause");
        // MainMenu in the pause menu loads the menu scene without quitting; only Quit sets
        // Engine.quit.
        Assert.StartsWith("== MainMenu ==", Run("click MainMenu"));
        Assert.False(Engine.quit);
        Run("click Quit");
        Assert.True(Engine.quit);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void EachSceneStartsWithItsCursor()
    {
        Start();
        Run("wait 0.02");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Enter();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // The level starts with the cursor locked and hidden, so one FlipCursor leaves
        // cursorLocked false.
        Get<CursorLockScript>().FlipCursor();
        Assert.False(Get<CursorLockScript>().cursorLocked);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void RoundStartsByDifficulty()
    {
        Start();
        GameVariables.PlayerMoney = 120;
        string screen = Enter();
        // A round entered from the menu opens all 40 seats for 40 kids and shows the money set
        // beforehand, with the camera at distance 10 and the timer at 130 s.
        Assert.Equal("40", Text(screen, "OpenSeats"));
        Assert.Equal("40", Text(screen, "KidsLeft"));
        Assert.Equal("$120", Text(screen, "Money"));
        Assert.Equal("0", Text(screen, "KidsInBus"));
        Assert.Equal(10f, Get<CameraController>().camDistance);
        BusStopScript[] stops = Stops;
        Assert.Equal(6, stops.Length);
        // The 40 kids are split over 6 stops, each at its own z along the road.
        Assert.Equal(40, stops.Sum(Kids));
        Assert.Equal(6, stops.Select(s => s.transform.position.z).Distinct().Count());
        Assert.All(stops, s => Assert.Equal(20f, s.transform.GetChild(s.transform.childCount - 1).position.y));
        Assert.Equal(130, TimerEditor.currentTimeSeconds);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void LayersGoAndOneIsBlastedOff()
    {
        string screen = Level(2);
        Assert.Null(Obj("TopLayer"));
        Assert.Equal("30", Text(screen, "OpenSeats"));
        GameObject middle = Obj("MiddleLayer");
        screen = Run("wait 2");
        // Each lost layer takes 10 seats: Level(2) starts without TopLayer at 30, and once
        // MiddleLayer is blasted within 2 s the count is 20.
        Assert.Equal("20", Text(screen, "OpenSeats"));
        // The blasted layer is retagged Debre and unparented, and it leaves LowerLayer as the only
        // bus layer while the camera pulls back from 10 to 14.
        Assert.Equal("Debre", middle.tag);
        Assert.Null(middle.transform.parent);
        Assert.True(middle.transform.GetChild(1).gameObject.activeInHierarchy);
        Assert.True(Get<BusUIManager>().Minus10Anim.IsTriggered("Fade Out"));
        Assert.Equal(14f, Get<CameraController>().camDistance);
        Assert.Equal(new[] { "LowerLayer" }, Get<BusManager>().busLayers.Select(l => l.name));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void Driving()
    {
        Level(0);
        var car = Get<CarController>();
        string screen = Run("wait 1 Vertical=1");
        // A second of held Vertical moves the bus more than 3 units, and only the rear wheels get
        // motor torque.
        Assert.True(Bus.z > 3);
        // A wheel turn is 2πr, so this is the bus's own speed of about 10 m/s.
        Assert.Equal("Speed: 22 mp/h", Text(screen, "Speed"));
        Assert.Equal(0f, car.wheelFR.motorTorque);
        Assert.True(car.wheelRL.motorTorque > 0f);
        Run("wait 1 Vertical=1 Horizontal=1");
        Assert.True(Obj("Bus").transform.eulerAngles.y > 5f);
        // Full Horizontal gives the front wheels a 6 degree steer, which the tire model copies,
        // and the speed stays within 1 of maxSpeed.
        Assert.Equal(6f, car.wheelFL.steerAngle);
        Assert.Equal(6f, car.wheelFL.GetComponentInChildren<TireToWheel>().transform.localRotation.eulerAngles.y, 3);
        Assert.True(Get<Rigidbody>().velocity.magnitude <= car.maxSpeed + 1f);
        Run("wait 0.02 Vertical=1 Horizontal=1 Drift");
        // Drift sets the rear wheels' sideways stiffness to car.drift and cuts the right front
        // wheel's steer to -0.6.
        Assert.Equal(car.drift, car.wheelRR.sidewaysFriction.stiffness);
        Assert.Equal(-0.6f, car.wheelFR.steerAngle, 4);
        Run("wait 0.1 Boost");
        Assert.True(Obj("BoostParticles").GetComponent<ParticleSystem>().isPlaying);
        // Brake stops the boost particles, applies brakeTorque and brakeSlide to the rear wheels
        // and stops the bus within 0.5 s; the pattern also accepts -0, as a small negative speed
        // can print that way.
        screen = Run("wait 0.5 Brake");
        Assert.False(Obj("BoostParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(car.brakeTorque, car.wheelRL.brakeTorque);
        Assert.Equal(car.brakeSlide, car.wheelRL.sidewaysFriction.stiffness);
        Assert.Matches("^Speed: -?0 mp/h$", Text(screen, "Speed"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void CameraOrbitsTheBus()
    {
        Level(0);
        Transform camera = Obj("MainCamera").transform;
        Vector3 before = camera.position;
        Run("wait 0.2 Mouse X=10");
        Assert.NotEqual(before.x, camera.position.x);
        // Sideways mouse movement swings the camera around the bus while keeping it 10 away, the
        // camDistance a round starts with.
        Assert.Equal(10f, (camera.position - Bus).magnitude, 3);
        Run("wait 1 Mouse Y=-100");
        Assert.Equal(7.66f, camera.position.y - Bus.y, 2);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void KidsBoardAtAStopUntilTheBusIsFull()
    {
        Level(2);
        Run("wait 1");
        BusStopScript[] stops = Stops;
        int first = Kids(stops[0]);
        DriveTo(stops[0].transform.position.z);
        string screen = Run("wait 2");
        Assert.Equal(0, stops[0].transform.childCount);
        // The open seats are 20 minus the kids who boarded, so a stop of 7 kids leaves 13, and the
        // first slot turns green.
        Assert.Equal((20 - first).ToString(), Text(screen, "OpenSeats"));
        Assert.Equal(first, GameVariables.CurrentKidsOnBus);
        Assert.Equal(Color.green.ToString(), Colour(screen, "Slot1"));

        DriveTo(stops[1].transform.position.z);
        // Pulling away at once with Vertical held leaves the second stop's kids standing, none of
        // them heading for the bus.
        Run("wait 0.02", "wait 2 Vertical=1");
        KidScript[] stayed = stops[1].GetComponentsInChildren<KidScript>();
        Assert.NotEmpty(stayed);
        Assert.All(stayed, k => Assert.False(k.moveToBus));
        // The remaining stops are visited only until 20 kids are aboard; then the Full sign shows,
        // the first slot turns red and no seats are open.
        for (int i = 2; i < stops.Length && GameVariables.CurrentKidsOnBus < 20; i++)
        {
            DriveTo(stops[i].transform.position.z);
            screen = Run("wait 2");
        }
        Assert.True(Get<BusUIManager>().OverAnim.GetBool("BottomFull"));
        Assert.Equal("FULL", Text(screen, "Full"));
        Assert.Equal(Color.red.ToString(), Colour(screen, "Slot1"));
        Assert.Equal("0", Text(screen, "OpenSeats"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void DrivingIntoKidsHitsThem()
    {
        Level(0);
        Run("wait 1 Vertical=1", "wait 1 Vertical=1 Horizontal=1", "wait 1.4 Vertical=1", "wait 1 Vertical=1 Horizontal=-1", "wait 4 Vertical=1");
        Assert.True(GameVariables.KidsHit > 0);
        // Each kid hit is taken off KidsLeft and leaves one Puff object behind.
        Assert.Equal(40 - GameVariables.KidsHit, GameVariables.KidsLeft);
        Assert.Equal(GameVariables.KidsHit, Engine.Objects.Count(g => g.name == "Puff"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void DropOffAtTheSchool()
    {
        Level(0);
        int kids = BoardFirstGroup();
        // Driving to z 220 with the boarded group drops all of them off, empties the bus, reopens
        // all 40 seats and changes the AddSeats label to Reset.
        string screen = DriveTo(220);
        Assert.Equal(kids, GameVariables.KidsDroppedOff);
        Assert.Equal(40 - kids, GameVariables.KidsLeft);
        Assert.Equal(0, GameVariables.CurrentKidsOnBus);
        Assert.Equal("40", Text(screen, "OpenSeats"));
        Assert.Equal("0", Text(screen, "KidsInBus"));
        Assert.Equal("Reset", Text(screen, "AddSeats"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void TimerRunsOutIntoTheReport()
    {
        Level(3);
        // In Level(3) the timer reads 15 in white after 70 s and turns red within the next 5 s.
        string screen = Run("wait 70");
        Assert.Equal("15", Text(screen, "Timer"));
        Assert.Equal(Color.white.ToString(), Colour(screen, "Timer"));
        screen = Run("wait 5");
        Assert.Equal(Color.red.ToString(), Colour(screen, "Timer"));
        // After 10 s more the level is still running, and the report loads within the following 2
        // s.
        Assert.StartsWith("== Level ==", Run("wait 10"));
        Assert.StartsWith("== Report ==", Run("wait 2"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void Pause()
    {
        Level(2);
        // Pause shows Resume, sets timeScale to 0, turns off the camera script and unlocks the
        // cursor.
        string screen = Run("wait 0.02 Pause");
        Assert.NotNull(Text(screen, "Resume"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<CameraController>().active);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Vector3 at = Bus;
        int size = Get<PauseManager>().mainMenuButton.fontSize;
        // With time stopped, held Vertical does not move the bus, yet the main menu button's font
        // size still changes.
        Run("wait 0.1 Vertical=1");
        Assert.Equal(at, Bus);
        Assert.NotEqual(size, Get<PauseManager>().mainMenuButton.fontSize);
        // A second Pause closes the menu, sets timeScale back to 1 and relocks the cursor.
        screen = Run("wait 0.02 Pause");
        Assert.Null(Text(screen, "Resume"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Resume has the same effect on timeScale and turns the camera script back on.
        Run("wait 0.02 Pause", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<CameraController>().active);
        Run("wait 0.02 Pause");
        // Leaving for the menu while paused restores timeScale 1 and resets Dificulty to 0.
        Assert.StartsWith("== MainMenu ==", Run("click MainMenu"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, GameVariables.Dificulty);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void Maps()
    {
        Level(0);
        // Map switches to the big map and hides the mini map, and pressing it again brings the
        // mini map back.
        string screen = Run("wait 0.02 Map");
        Assert.Contains("BigMap:", screen);
        Assert.DoesNotContain("MiniMap:", screen);
        Assert.Contains("MiniMap:", Run("wait 0.02 Map"));
        Run("wait 1 Vertical=1 Horizontal=1");
        Transform mini = Obj("MiniMapCamera").transform;
        // The mini map camera hovers 50 above the bus with its up vector along the bus's forward.
        Assert.Equal(new Vector3(Bus.x, 50, Bus.z).ToString(), mini.position.ToString());
        Assert.Equal(1f, Vector3.Dot(mini.up, Obj("Bus").transform.forward), 3);
        var camera = mini.GetComponent<Camera>();
        Run("wait 0.02 Mouse ScrollWheel=1");
        // Scrolling in shrinks the mini map's size; a second of it stops at 10, and two seconds of
        // scrolling out stop at 60.
        Assert.Equal(28.75f, camera.orthographicSize);
        Run("wait 1 Mouse ScrollWheel=1");
        Assert.Equal(10f, camera.orthographicSize);
        Run("wait 2 Mouse ScrollWheel=-1");
        Assert.Equal(60f, camera.orthographicSize);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void ObstaclesBreak()
    {
        Level(0);
        // Reversing for 2 s breaks the fence into 3 pieces flying backwards, 3 s more clear the
        // mailbox, cone and bush and raise dust, and 3 s after that the pieces are gone.
        Run("wait 2 Vertical=-1");
        Assert.Null(Obj("Fence"));
        GameObject[] pieces = Engine.Objects.Where(g => g.name == "FencePiece").ToArray();
        Assert.Equal(3, pieces.Length);
        Assert.All(pieces, p => Assert.True(p.GetComponent<Rigidbody>().velocity.z < 0));
        Run("wait 3 Vertical=-1");
        Assert.Null(Obj("Mailbox"));
        Assert.Null(Obj("Cone"));
        Assert.Null(Obj("Bush"));
        Assert.NotNull(Obj("Dust"));
        Run("wait 3");
        Assert.Null(Obj("FencePiece"));
        Assert.Null(Obj("MailboxPiece"));

        Level(1);
        Run("wait 3");
        Assert.Null(Obj("Banner"));
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void ReportGradesTheRound()
    {
        // The net profit is 400 − 60 − 0 + 150 = 490, and PlayerMoney ends at 590, which is 490
        // above the 100 given as Report's last argument.
        string screen = Report(40, 4, 2, 100);
        Assert.Equal("PASSED", Text(screen, "PassFail"));
        Assert.Equal(Color.green.ToString(), Colour(screen, "PassFail"));
        Assert.Equal(490, Get<BusReportScript>().netCash);
        Assert.Equal(590, GameVariables.PlayerMoney);
        GameVariables.Dificulty = 1;
        // NextRound after a pass loads a level one difficulty higher, so 1 becomes 2.
        Assert.StartsWith("== Level ==", Run("click NextRound"));
        Assert.Equal(2, GameVariables.Dificulty);

        Report(40, 4, 2);
        Run("wait 8");
        Assert.StartsWith("== MainMenu ==", Run("click MainMenu"));
        Assert.Equal(0, GameVariables.Dificulty);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void ReportRowsAppearOneByOne()
    {
        Report(40, 4, 2);
        string screen = Run("wait 0.5");
        // Half a second in, no row is shown; after that, each second adds one row with a stamp
        // sound while the next row stays hidden.
        Assert.Null(Text(screen, "PossibleEarningsLabel"));
        string[] rows = { "PossibleEarnings", "MissedKids", "Fines", "GradeBonus", "NetProfit" };
        string[] values = { "$400", "-60", "-$0", "$150", "$490" };
        for (int i = 0; i < rows.Length; i++)
        {
            screen = Run("wait 1");
            Assert.Equal(values[i], Text(screen, rows[i]));
            Assert.Contains("sound: stamp", screen);
            Assert.Null(i + 1 < rows.Length ? Text(screen, rows[i + 1]) : null);
        }
        Assert.Null(Text(screen, "GradeLabel"));
        Assert.Equal("B", Text(Run("wait 1"), "GradeLabel"));
        // screen is still the frame of the last row, before the grade, and the MainMenu button
        // appears a second after the B grade.
        Assert.Null(Text(screen, "MainMenu"));
        Assert.NotNull(Text(Run("wait 1"), "MainMenu"));
        Assert.Equal(0, Engine.errors);
    }
}
