// The host's part: the game's three scenes built in code, every field filled as a designer would
// in the inspector. Art and sound are blank placeholders.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The parent is set before localPosition, so x, y and z are offsets from the parent; with no
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null)
            g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Deactivates the object and hands the same one back, so it can wrap a creating call.
    /// </summary>
    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();

    /// <summary>
    /// The button is also a Text showing its own name, which is the name Host's click command looks
    /// for.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject g = Label(name, parent, name).gameObject;
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    /// <summary>
    /// The centre moves only along z, so cz shifts the box forward or back from the object.
    /// </summary>
    static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false, float cz = 0)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0, 0, cz);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Builds a fade object whose FadeAnimation hands the number scene to goToScene once the fade
    /// has run. Scene indexes follow the order Host.Start adds them: 0 MainMenu, 1 Level, 2 Report.
    /// </summary>
    static FadeManager Fade(int scene)
    {
        GameObject g = Obj("Fade");
        var fm = g.AddComponent<FadeManager>();
        fm.anim = g.AddComponent<Animator>();
        fm.lvl = g.AddComponent<LevelLoader>();
        var clip = g.AddComponent<FadeAnimation>();
        clip.fm = fm;
        clip.scene = scene;
        return fm;
    }

    /// <summary>
    /// A locked cursor is also hidden, and an unlocked one is shown.
    /// </summary>
    static CursorLockScript Cursor(bool locked)
    {
        var cursor = Obj("Cursor").AddComponent<CursorLockScript>();
        cursor.cursorLocked = locked;
        cursor.canSeeCursor = !locked;
        return cursor;
    }

    public static void MainMenu()
    {
        GameObject audio = Obj("AudioManager");
        // Stamping holds two clips and Click holds one.
        audio.AddComponent<SoundLibrary>().soundGroups = new[]
        {
            new SoundLibrary.SoundGroup { groupID = "Stamping", group = new[] { new AudioClip { name = "stamp" }, new AudioClip { name = "stamp 2" } } },
            new SoundLibrary.SoundGroup { groupID = "Click", group = new[] { new AudioClip { name = "click" } } },
        };
        audio.AddComponent<AudioManager>();
        var music = Obj("MusicManager").AddComponent<MusicManager>();
        music.menuTheme = new AudioClip { name = "menu theme" };
        music.mainTheme = new AudioClip { name = "main theme" };

        GameObject canvas = Obj("MainMenuCanvas");
        Label("Title", canvas, "School Bus");
        var mms = Obj("MainMenu").AddComponent<MainMenuScript>();
        mms.menuCanvas = canvas.transform;
        // The options canvas starts hidden; the Options button shows it and Back hides it again.
        GameObject options = Hidden(Obj("OptionsCanvas"));
        var settings = Obj("AudioSettings").AddComponent<AudioSettings>();
        settings.optionCanvas = options.transform;
        settings.mms = mms;
        settings.volumeSliders = new Slider[3];
        // The setters, the names and the slider slots share indexes (0 master, 1 music, 2 sfx), so
        // each slider drives its own channel's setter.
        UnityAction<float>[] setters = { settings.SetMasterVolume, settings.SetMusicVolume, settings.SetSfxVolume };
        string[] names = { "MasterVolume", "MusicVolume", "SfxVolume" };
        for (int i = 0; i < 3; i++)
        {
            settings.volumeSliders[i] = Obj(names[i], options).AddComponent<Slider>();
            settings.volumeSliders[i].onValueChanged.AddListener(setters[i]);
        }

        // Index 1 is the Level scene.
        FadeManager fm = Fade(1);
        GameObject[] pages = new GameObject[3];
        for (int i = 0; i < 3; i++)
            pages[i] = Hidden(Label("Instructions" + (i + 1), null, new[] { "Drive to the stops and stop to pick the kids up.", "Bring them to school before the time runs out.", "Don't hit the kids!" }[i]).gameObject);
        var inst = Obj("InstListener").AddComponent<InstListenerScript>();
        inst.click1event = new UnityEvent();
        // The events step through the pages in turn, 1 to 2 and then 2 to 3; the last event starts
        // the fade into the level.
        inst.click1event.AddListener(() => { pages[0].SetActive(false); pages[1].SetActive(true); });
        inst.click2event = new UnityEvent();
        inst.click2event.AddListener(() => { pages[1].SetActive(false); pages[2].SetActive(true); });
        inst.lastClickevent = new UnityEvent();
        inst.lastClickevent.AddListener(fm.FadeToBlack);

        // Play hides the main canvas, shows the first page and tells the listener to take
        // instruction clicks.
        Btn("Play", canvas, () => { mms.HandleMainCanvas(false); pages[0].SetActive(true); inst.ReadyForInst(true); });
        Btn("Options", canvas, () => { mms.HandleMainCanvas(false); settings.HandleOptionCanvas(true); });
        Btn("Back", options, () => { settings.HandleOptionCanvas(false); mms.HandleMainCanvas(true); });
        // Quit goes to the LevelLoader built inside the fade object.
        Btn("Quit", canvas, fm.lvl.quit);
        Cursor(false);
    }

    // The road runs north (+z) from the bus at the origin: seven stops on its east side every 25 m
    // from z = 30, the school at z = 220, and behind the bus the obstacles, with a banner above it.
    public static void Level()
    {
        // The children of this inactive object are templates: they never wake and never appear in
        // Host.Screen, which lists only active objects.
        GameObject prefabs = Hidden(Obj("Prefabs"));
        GameObject hud = Obj("HUD");
        var ui = hud.AddComponent<BusUIManager>();

        // The Bus tag is what Host.Screen looks for when it prints the position and heading.
        GameObject bus = Obj("Bus", null, 0, 1, 0, "Bus");
        bus.AddComponent<Rigidbody>().mass = 1f;
        // This solid box spans z 2 to 4 (size 2 around centre 3) and the Body child's box spans -4
        // to 2 (size 6 around -1), which together give the 8 m hull. PickUp is a 6 by 4 trigger
        // around the bus's origin.
        Box(bus, 2.5f, 2, 2, false, 3);
        Box(Obj("Body", bus), 2.5f, 2, 6, false, -1);
        Box(Obj("PickUp", bus), 6, 2, 4, true);
        var bm = bus.AddComponent<BusManager>();
        var car = bus.AddComponent<CarController>();
        car.centerOfGravity = Obj("CenterOfGravity", bus, 0, -0.5f).transform;
        WheelCollider Wheel(string name, float x, float z)
        {
            // Wheels sit 0.5 below the bus, at x ±1 and z ±2.5, and each has a Tire child.
            var wheel = Obj(name, bus, x, -0.5f, z).AddComponent<WheelCollider>();
            Obj("Tire", wheel.gameObject).AddComponent<TireToWheel>();
            return wheel;
        }
        car.wheelFR = Wheel("WheelFR", 1, 2.5f);
        car.wheelFL = Wheel("WheelFL", -1, 2.5f);
        car.wheelRR = Wheel("WheelRR", 1, -2.5f);
        car.wheelRL = Wheel("WheelRL", -1, -2.5f);
        // The boost point sits at the back end, at z -4.
        car.boostParticle = Obj("Boost", bus, 0, 0, -4);
        Obj("BoostParticles", car.boostParticle).AddComponent<ParticleSystem>();
        car.speedText = Label("Speed", hud);
        foreach (string name in new[] { "TopLayer", "MiddleLayer", "LowerLayer" })
        {
            // Count is read before the Add, so the layers sit at y 3.5, 2.5 and 1.5, top layer
            // first.
            GameObject layer = Obj(name, bus, 0, 3.5f - bm.busLayers.Count);
            Box(layer, 2.5f, 1, 8);
            Obj("Seats", layer);
            Hidden(Obj("BlastEffect", layer));
            bm.busLayers.Add(layer);
        }

        GameObject camera = Obj("MainCamera", null, 0, 5, -10, "MainCamera");
        camera.AddComponent<Camera>();
        var cam = camera.AddComponent<CameraController>();
        cam.focalPoint = bus.transform;
        // Both arrays have four entries, paired by index.
        bm.MasterSeatTotal = new[] { 40, 30, 20, 10 };
        bm.cameraDistanceByDifficulty = new[] { 10f, 12f, 14f, 16f };
        // Same width as the PickUp trigger.
        bm.pickUpAreaSize = 6;
        bm.busm = ui;
        bm.CarCont = car;
        bm.camController = cam;

        // The HUD manager and the BusManager point at each other.
        ui.bm = bm;
        ui.BusOverlayBase = Picture("BusOverlay", hud);
        ui.OverAnim = ui.BusOverlayBase.gameObject.AddComponent<Animator>();
        // OriginalOverlay and the image's sprite are one Sprite object.
        ui.OriginalOverlay = ui.BusOverlayBase.sprite = new Sprite { name = "lower deck" };
        ui.higherBusOverlay = new Sprite { name = "upper deck" };
        ui.openSeats = Label("OpenSeats", hud);
        ui.pickUp = Label("KidsLeft", hud);
        ui.Money = Label("Money", hud);
        ui.KidsInBus = Label("KidsInBus", hud);
        ui.fullText = Hidden(Label("Full", hud, "FULL").gameObject);
        ui.Minus10Anim = Label("Minus10", hud, "-10").gameObject.AddComponent<Animator>();
        ui.ADDSeatsAnim = Label("AddSeats", hud, "+10").gameObject.AddComponent<Animator>();
        // Ten slot images, Slot1 to Slot10.
        for (int i = 1; i <= 10; i++)
            ui.slotsMain.Add(Picture("Slot" + i, hud).gameObject);

        var spawner = Obj("KidSpawner").AddComponent<KidSpawner>();
        spawner.busm = ui;
        for (int i = 0; i < 7; i++)
            spawner.MasterBusStops.Add(Obj("Stop" + (i + 1), null, 5, 0, 30 + 25 * i).transform);
        var puff = Obj("Puff", prefabs).AddComponent<ParticleSystem>();
        spawner.markerObject = Obj("Marker", prefabs);
        // Four templates of 2, 5, 5 and 10 kids; the two of five share the name KidGroup5.
        int[] sizes = { 2, 5, 5, 10 };
        spawner.kidGroup = new KidGroup[sizes.Length];
        for (int g = 0; g < sizes.Length; g++)
        {
            GameObject group = Obj("KidGroup" + sizes[g], prefabs);
            // The group's trigger is 12 by 12, centred 2 m toward -x from the group's origin and 1
            // m up.
            Box(group, 12, 4, 12, true).center = new Vector3(-2, 1, 0);
            var stop = group.AddComponent<BusStopScript>();
            for (int k = 0; k < sizes[g]; k++)
            {
                // Kids stand in two columns 0.8 m apart, with a row for each pair. For k = 9, x is
                // 0.8 (9 % 2 = 1) and z is 4 × 0.8 - 1.6 = 1.6.
                GameObject kid = Obj("Kid", group, k % 2 * 0.8f, 1, k / 2 * 0.8f - 1.6f, "Kid");
                Box(kid, 0.5f, 1.8f, 0.5f, true);
                kid.AddComponent<Animator>();
                var kidScript = kid.AddComponent<KidScript>();
                kidScript.moveSpeed = 5;
                // Every kid in every group points at the one Puff template.
                kidScript.puffParticle = puff;
                stop.kidList.Add(kidScript);
            }
            // numberInGroup equals the number of kids put in the template.
            spawner.kidGroup[g] = new KidGroup { numberInGroup = sizes[g], groupPrefab = group };
        }

        // The school sits at the road's end, z 220, past the last stop at 180.
        var school = Obj("School", null, 0, 1, 220).AddComponent<SchoolScript>();
        Box(school.gameObject, 12, 4, 12, true);
        school.stopSpeed = 1;
        school.kidSpawner = spawner;
        school.busm = ui;

        GameObject timer = Obj("Timer");
        var te = timer.AddComponent<TimerEditor>();
        te.Timer = timer.AddComponent<Text>();
        // This fade goes to index 2, the Report scene.
        te.fm = Fade(2);
        te.difMan = timer.AddComponent<DifficultyManager>();
        te.timeColorNormal = Color.white;
        te.timeColorEnd = Color.red;

        GameObject pauseCanvas = Hidden(Obj("PauseCanvas"));
        var pm = Obj("Pause").AddComponent<PauseManager>();
        pm.pauseCanvas = pauseCanvas.transform;
        pm.camController = cam;
        Btn("Resume", pauseCanvas, pm.UnPause);
        // Going back to the menu resets time and difficulty first, then loads the scene by name
        // through the timer's fade loader.
        pm.mainMenuButton = Btn("MainMenu", pauseCanvas, () => { pm.ResetTime(); pm.ResetDifficulty(); te.fm.lvl.LoadScene("MainMenu"); }).GetComponent<Text>();
        pm.mainMenuButton.fontSize = 150;

        var map = Obj("Map").AddComponent<MapScript>();
        map.MiniMapBorder = Picture("MiniMap", hud).gameObject;
        map.BigMapBorder = Picture("BigMap", hud).gameObject;
        // The minimap camera hangs 50 m above the origin; its size starts at 30, within 10 to 60.
        GameObject miniCamera = Obj("MiniMapCamera", null, 0, 50, 0);
        var mini = miniCamera.AddComponent<MiniMapScript>();
        mini.Player = bus.transform;
        mini.MiniMapCamera = miniCamera.AddComponent<Camera>();
        mini.CameraDefaultSize = 30;
        mini.MinimumCameraSize = 10;
        mini.MaximumCameraSize = 60;
        // The level locks the cursor, and the pause manager keeps the cursor object's transform.
        pm.CursorObj = Cursor(true).transform;

        // Obstacles stand behind the bus every 8 m from z -12: the fence here, the mailbox at -20,
        // the cone at -28 and the bush at -36.
        GameObject fence = Obj("Fence", null, 0, 1, -12);
        Box(fence, 6, 2, 0.5f);
        var breakable = fence.AddComponent<isDestructable>();
        breakable.destroyedVersion = Obj("BrokenFence", prefabs);
        for (int i = 0; i < 3; i++)
        {
            // Pieces sit at x -2, 0 and 2 (2i - 2), each with mass 50 and a despawn time of 3.
            GameObject piece = Obj("FencePiece", breakable.destroyedVersion, 2 * i - 2);
            piece.AddComponent<Rigidbody>().mass = 50;
            piece.AddComponent<DestroySelf>().despawnTime = 3;
        }
        GameObject mailbox = Obj("Mailbox", null, 0, 1, -20);
        Box(mailbox, 1, 2, 1, true);
        var trigger = mailbox.AddComponent<isDestructable>();
        // The mailbox is the only breakable set up as a trigger, which matches its trigger box.
        trigger.isTrigger = true;
        trigger.destroyedVersion = Obj("BrokenMailbox", prefabs);
        Obj("MailboxPiece", trigger.destroyedVersion).AddComponent<DestroySelf>().despawnTime = 3;
        GameObject cone = Obj("Cone", null, 0, 0.5f, -28);
        Box(cone, 1, 1, 1);
        cone.AddComponent<StandAloneCollisions>().despawnTime = 1;
        GameObject dust = Obj("Dust", prefabs);
        // The bush and the banner are soft 6 by 1 by 1 triggers; the banner hangs 6.5 m up, over
        // the bus at the origin.
        foreach (GameObject soft in new[] { Obj("Bush", null, 0, 1, -36), Obj("Banner", null, 0, 6.5f, 0) })
        {
            Box(soft, 6, 1, 1, true);
            soft.AddComponent<SoftCollision>().particlePuff = dust;
        }
    }

    public static void Report()
    {
        GameObject canvas = Obj("ReportCanvas");
        // All four report components live on the canvas object.
        var brs = canvas.AddComponent<BusReportScript>();
        var seq = canvas.AddComponent<ReportAnimSeqManager>();
        var numbers = canvas.AddComponent<NumberAnimator>();
        var loader = canvas.AddComponent<LevelLoader>();
        brs.kidValue = 10;
        brs.gradeMultiplier = 50;
        brs.failColor = Color.red;
        brs.passColor = Color.green;
        brs.PassFail = Label("PassFail", canvas);
        seq.possEarningsText = Label("PossibleEarningsLabel", canvas, "Possible earnings").gameObject;
        // Each chained assignment gives the NumberAnimator and the BusReportScript the same Text,
        // and seq's number fields below reuse those same objects.
        numbers.maxCash = brs.PossibleEarnings = Label("PossibleEarnings", canvas);
        seq.missedKidsText = Label("MissedKidsLabel", canvas, "Missed kids").gameObject;
        numbers.Dedfromkids = brs.MissedKidsDeduction = Label("MissedKids", canvas);
        seq.finesText = Label("FinesLabel", canvas, "Fines").gameObject;
        numbers.Fines = brs.FinesDeduction = Label("Fines", canvas);
        seq.gradeBonusText = Label("GradeBonusLabel", canvas, "Grade bonus").gameObject;
        numbers.GradeBonus = brs.GradeBonus = Label("GradeBonus", canvas);
        seq.netProfitText = Label("NetProfitLabel", canvas, "Net profit").gameObject;
        numbers.NetCash = brs.NetProfit = Label("NetProfit", canvas);
        seq.possEarningsNumber = numbers.maxCash.gameObject;
        seq.missedKidsNumber = numbers.Dedfromkids.gameObject;
        seq.finesNumber = numbers.Fines.gameObject;
        seq.gradeBonusNumber = numbers.GradeBonus.gameObject;
        seq.netProfitNumber = numbers.NetCash.gameObject;
        // numberText is not public, so reflection sets it, also to the net profit text. If the
        // field were absent, GetField would give null and SetValue would throw inside the scene
        // build, where Engine.Call counts it.
        typeof(NumberAnimator).GetField("numberText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(numbers, numbers.NetCash);
        numbers.brs = brs;
        seq.numAnim = numbers;
        seq.GradeImage = Picture("Grade", canvas).gameObject;
        // The grade label is a child of the grade image.
        brs.GradeLabel = Label("GradeLabel", seq.GradeImage);
        // The next-round button starts hidden; it raises the difficulty and reloads the level by
        // index 1.
        brs.NextRoundBtn = Hidden(Btn("NextRound", canvas, () => { brs.IncrementDifficulty(); loader.LoadScene(1); }));
        // The menu button resets the difficulty instead.
        seq.MMButton = Btn("MainMenu", canvas, () => { brs.ResetDifficulty(); loader.LoadScene("MainMenu"); });
    }
}

// Stands in for the fade animation clip: a second after "Fade" is set, its event calls goToScene.
public class FadeAnimation : MonoBehaviour
{
    public FadeManager fm;
    public int scene;
    /// <summary>
    /// Seconds counted only while the Fade bool is set.
    /// </summary>
    float shown;

    void Update()
    {
        // The && stops the count while Fade is off. At timeScale 1 a frame adds 0.02, so goToScene
        // is reached about 50 frames after the fade starts; at timeScale 0 deltaTime is 0 and it
        // is never reached.
        if (fm.anim.GetBool("Fade") && (shown += Time.deltaTime) >= 1f)
            fm.goToScene(scene);
    }
}
