/*
 * Drives the game's scripts through whole player actions and checks the results. Each test builds
 * the objects a scene would hold and feeds frames, touches, button presses and elapsed time
 * through Host. It then checks object state and the lines the game writes to the console, such as
 * "[audio] play X" or "[scene] load N". Small builders share a size table and a running x offset
 * so that sized objects and trigger spots can be combined freely. Output is captured per test and
 * drained in pieces, so each assertion sees only what was printed since the previous drain.
 */
using System.Globalization;
using System.IO;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scripts on the stand-in engine, driven as the player drives them. The engine's state is
/// static, so each test starts from an empty world and reads what the game prints.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Scales for size indices 0, 1 and 2. Op keeps currentSize and localScale matched through this
    /// table, and the moon test reuses it for its sea and ship, so index 2 is the largest scale any
    /// test expects.
    /// </summary>
    static readonly Vector3[] Sizes = { Vector3.one * 0.5f, Vector3.one, Vector3.one * 1.5f };
    /// <summary>
    /// Collects everything the game prints. xUnit builds a new instance per test, so each test gets
    /// its own writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Last x used by Spot. Each new spot sits 5 units further along x, so spots made in one test
    /// never overlap and a body dropped on one spot cannot reach another.
    /// </summary>
    float nextX;

    public GameTests()
    {
        // Clears the engine's static world before every test. Together with the disabled
        // parallelization this keeps one test's objects, scenes and saved prefs from leaking into
        // the next.
        Host.Reset();
        // Console is process-wide, so this redirect is another reason the tests must not run in
        // parallel.
        System.Console.SetOut(output);
    }

    string Printed()
    {
        var text = output.ToString();
        // Clearing after reading makes each call return only new output. Tests call Printed() with
        // the result unused to throw away setup noise before the action they check.
        output.GetStringBuilder().Clear();
        return text;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Op<T>(string name, int size) where T : Operation
    {
        var operation = Make(name).AddComponent<T>();
        // Every operation gets the same three-step scale table, and its starting scale is set from
        // it, so a size change can be read off either currentSize or localScale.
        operation.scaleVec3 = Sizes;
        operation.currentSize = size;
        operation.transform.localScale = Sizes[size];
        return operation;
    }

    static Operation Body(string name, Vector3 position, int size)
    {
        var body = Op<CommonOperation>(name, size);
        body.transform.position = position;
        // The Rigidbody and BoxCollider let trigger spots detect the body when it lands on them.
        body.gameObject.AddComponent<Rigidbody>();
        body.gameObject.AddComponent<BoxCollider>();
        return body;
    }

    T Spot<T>() where T : MonoBehaviour
    {
        var spot = Make(typeof(T).Name).AddComponent<T>();
        spot.transform.position = new Vector3(nextX += 5, 0, 0);
        // Spots are trigger colliders, so bodies overlap them instead of bouncing off.
        spot.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return spot;
    }

    T Slot<T>(string takes, int size) where T : Trigger
    {
        var slot = Spot<T>();
        // The slot reacts only to a body with this name and this size index, as the puzzle tests
        // check with wrong names and wrong sizes.
        slot.TriggerName = takes;
        slot.TakeSize = size;
        return slot;
    }

    static Operation Drop(string name, Component onto, int size)
    {
        // The body appears at the spot's own position, and one frame runs so the trigger handles
        // it before the call returns.
        var body = Body(name, onto.transform.position, size);
        Host.Frame();
        return body;
    }

    static Touch Finger(TouchPhase phase, float x, float y, int id = 0) =>
        new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) };

    static void Tap(float x, float y)
    {
        // A tap takes two frames, a press and a lift at the same point, with no movement in
        // between.
        Host.Frame(Finger(TouchPhase.Began, x, y));
        Host.Frame(Finger(TouchPhase.Ended, x, y));
    }

    // Two fingers (ids `first` and the next) 100 px apart move to `to` px apart and lift.
    static void Pinch(float to, int first = 0)
    {
        // Both fingers start 100 px apart around x 550 at the screen's vertical middle.
        Host.Frame(Finger(TouchPhase.Began, 500, 960, first), Finger(TouchPhase.Began, 600, 960, first + 1));
        // Moving to `to` px apart keeps the midpoint at 550. For example, Pinch(160) spreads to
        // 470 and 630, which grows or pages forward, and Pinch(60) closes to 520 and 580, which
        // shrinks or pages back.
        Host.Frame(Finger(TouchPhase.Moved, 550 - to / 2, 960, first), Finger(TouchPhase.Moved, 550 + to / 2, 960, first + 1));
        Host.Frame(Finger(TouchPhase.Ended, 550 - to / 2, 960, first), Finger(TouchPhase.Ended, 550 + to / 2, 960, first + 1));
    }

    static GameManager Manager()
    {
        var manager = Make("GameManager").AddComponent<GameManager>();
        // The manager is wired to an ADControl on its own object and a BlackCircle child. Tests
        // that load scenes or show ads build the manager first.
        manager.ADControl = manager.gameObject.AddComponent<ADControl>();
        manager.BlackCircle = Make("BlackCircle", manager.gameObject).transform;
        return manager;
    }

    static void Lobby()
    {
        // The app identifier and the lobby's identifier field are set to the same string.
        Application.identifier = "com.test.game";
        var lobby = Make("Lobby");
        lobby.AddComponent<LabbyUIManager>().identifier = "com.test.game";
        // Every lobby child except Page1 starts active. The five children are what a lobby pinch
        // pages through: the paging test runs from index 0 to index 4 and gets an error sound
        // beyond either end.
        foreach (var name in new[] { "Page0", "Page1", "StartGame", "ContinueGame", "QuitGame" }) Make(name, lobby, name != "Page1");
        Manager();
        // Registers scenes 0 to 2 with empty builders, so any scene the lobby buttons load exists.
        for (int i = 0; i < 3; i++) Host.AddScene(() => { });
        // One frame lets the lobby and manager start before the test touches them.
        Host.Frame();
    }

    /// <summary>A camera 20 above a floor whose top is at 0.5: at size 6, 160 px a unit.</summary>
    static Camera Level()
    {
        var rig = Make("CameraRig");
        var camera = Make("Camera", rig).AddComponent<Camera>();
        camera.orthographicSize = 6;
        // At orthographic size 6 the view is 12 units tall. Over a 1920 px screen that gives 160
        // px per unit, and the screen middle, 540 by 960, looks straight down at the origin.
        camera.transform.localPosition = new Vector3(0, 20, 0);
        // A 20 by 20 floor, one unit thick, centered at the origin, so its top is at y 0.5.
        // Touches that miss an object land on it.
        Make("Floor").AddComponent<BoxCollider>().transform.localScale = new Vector3(20, 1, 20);
        var control = Make("TouchControl").AddComponent<TouchControl>();
        // One-finger drags that hold nothing turn this rig about y, as the camera test shows.
        control.rotateY = rig.transform;
        control.dragXSpeed = 5;
        return camera;
    }

    static GameUIManager GameUI()
    {
        var ui = Make("GameUI").AddComponent<GameUIManager>();
        ui.hint = "Three pillars, three sizes";
        foreach (var name in new[] { "HintButton", "HintText", "Menu", "Mask" }) Make(name, ui.gameObject);
        // The hint is typed into this Text. The hint test checks its length over time.
        Host.Find("GameUI/HintText").AddComponent<Text>();
        foreach (var name in new[] { "Labby", "Music", "Reset", "Close" }) Make(name, Host.Find("GameUI/Mask"));
        // The menu mask starts hidden. Pressing Menu shows it and Close hides it again.
        Host.Find("GameUI/Mask").SetActive(false);
        return ui;
    }

    [Theory]
    [InlineData("en-US", "Start Game")]
    [InlineData("zh-CN", "开始游戏")]
    public void StartPicksTheLanguagePlaysMusicAndLoadsTheAds(string culture, string shown)
    {
        // The culture is set before the first frame, because that first frame is when the label
        // picks its language.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Manager();
        var label = Make("StartGame").AddComponent<Text>();
        label.text = "开始游戏";
        label.gameObject.AddComponent<Langue>().en = "Start Game";
        // Ads are not ready until the manager's first frame has run.
        Assert.False(TGSDK.CouldShowAd("YOUR_AD_UNIT_ID"));
        Host.Frame();
        // With en-US the label takes its Langue.en text. With zh-CN it keeps the text it already
        // had.
        Assert.Equal(shown, label.text);
        Assert.Contains("[audio] play BGM0", Printed());
        Assert.True(TGSDK.CouldShowAd("YOUR_AD_UNIT_ID"));
    }

    [Theory]
    [InlineData("StartGame", 0, "[scene] load 1")]
    [InlineData("ContinueGame", 0, "[scene] load 1")]
    [InlineData("ContinueGame", 2, "[scene] load 2")]
    [InlineData("QuitGame", 0, "[app] quit")]
    public void LobbyButtons(string button, int savedLevel, string expected)
    {
        // Only the ContinueGame case with level 2 saves progress. Otherwise Continue falls back to
        // scene 1, like Start.
        if (savedLevel > 0) PlayerPrefs.SetInt("Level", savedLevel);
        Lobby();
        Printed();
        Host.Press("Lobby/" + button);
        var pressed = Printed();
        // Scene loads come between 1.9 and 2.1 s after the press. Quit acts at once, on the press
        // itself.
        Host.Run(1.9f);
        var beforeTheCircle = Printed();
        Host.Run(0.2f);
        var after = Printed();
        Assert.Contains("[audio] play ButtonClick", pressed);
        Assert.DoesNotContain("[scene]", beforeTheCircle);
        if (button == "QuitGame")
        {
            Assert.Contains(expected, pressed);
            Assert.True(Host.quit);
        }
        else
        {
            Assert.Contains(expected, after);
            // Every scene load is also expected to start background music.
            Assert.Contains("[audio] play BGM", after);
        }
    }

    [Fact]
    public void LobbyPinchPagesThroughItsChildren()
    {
        Lobby();
        // A spread pinch pages forward and plays ZoomIn, while a closing pinch pages back and
        // plays Shrink.
        Pinch(160);
        Assert.False(Host.Find("Lobby/Page0").activeSelf);
        Assert.True(Host.Find("Lobby/Page1").activeSelf);
        Assert.Contains("play ZoomIn", Printed());
        Pinch(60);
        Assert.True(Host.Find("Lobby/Page0").activeSelf);
        Assert.Contains("play Shrink", Printed());
        // Already on the first page, so paging back fails with Error2 and nothing changes.
        Pinch(60);
        Assert.Contains("play Error2", Printed());
        // Four forward pinches reach the fifth child without error. The next one runs past the end
        // and fails.
        for (int i = 0; i < 4; i++) Pinch(160);
        Assert.DoesNotContain("Error2", Printed());
        Pinch(160);
        Assert.Contains("play Error2", Printed());

        // Finger ids need not be 0 and 1, and the finger left down after a pinch moves alone without paging.
        Pinch(60, 1);
        Assert.Contains("play Shrink", Printed());
        Host.Frame(Finger(TouchPhase.Began, 500, 960), Finger(TouchPhase.Began, 600, 960, 1));
        // The second finger lifts while the first stays down. The first finger then moving 300 px
        // alone must print nothing.
        Host.Frame(Finger(TouchPhase.Stationary, 500, 960), Finger(TouchPhase.Ended, 600, 960, 1));
        Host.Frame(Finger(TouchPhase.Moved, 200, 960));
        Assert.Equal("", Printed());
    }

    [Fact]
    public void TouchPicksUpDragsAndDropsAnObject()
    {
        Level();
        var pillar = Body("Pillar", new Vector3(0, 1, 0), 1);
        Host.Frame();
        // The screen middle hits the pillar standing at the origin. Picking it up shows the target
        // marker and plays Pickup.
        Tap(540, 960);
        var marker = Host.Find("TargetCirkle(Clone)");
        Assert.True(marker.activeSelf);
        Assert.Contains("play Pickup", Printed());

        Host.Frame(Finger(TouchPhase.Began, 540, 960));
        // A drag while holding moves the object instead of turning the camera. Lifting the finger
        // must not drop it.
        Host.Frame(Finger(TouchPhase.Moved, 540, 1060));
        Host.Frame(Finger(TouchPhase.Ended, 540, 1060));
        // The floor under 1160 px (100 px above the finger) is at z 1.25; the object floats 2 above it.
        Assert.Equal(2.5f, pillar.transform.position.y, 3);
        Assert.Equal(1.25f, pillar.transform.position.z, 3);
        Assert.DoesNotContain("play Drop", Printed());

        // Only a second tap drops the held object, playing Drop and hiding the marker again.
        Tap(540, 1060);
        Assert.Contains("play Drop", Printed());
        Assert.False(marker.activeSelf);
    }

    [Fact]
    public void WithNothingHeldADragTurnsTheCameraAndAPinchZoomsIt()
    {
        var camera = Level();
        var rig = camera.transform.parent;
        Host.Frame(Finger(TouchPhase.Began, 100, 300));
        Host.Frame(Finger(TouchPhase.Moved, 115, 300));
        // A 15 px drag does not turn the rig yet. At 25 px it has turned 5 degrees, and back at
        // the start point it returns to 0.
        Assert.Equal(0, rig.localRotation.eulerAngles.y);
        Host.Frame(Finger(TouchPhase.Moved, 125, 300));
        Assert.Equal(5, rig.localRotation.eulerAngles.y);
        Host.Frame(Finger(TouchPhase.Moved, 100, 300));
        Assert.Equal(0, rig.localRotation.eulerAngles.y);

        Host.Frame(Finger(TouchPhase.Began, 500, 960), Finger(TouchPhase.Began, 600, 960, 1));
        // Bringing the fingers 2 px closer, from 100 to 98 px apart, zooms out to an orthographic
        // size of 6.1.
        Host.Frame(Finger(TouchPhase.Moved, 501, 960), Finger(TouchPhase.Moved, 599, 960, 1));
        Assert.Equal(6.1f, camera.orthographicSize, 3);
        // The fingers close down to 62 px apart. The size grows to about 7, within the range
        // below.
        for (int i = 2; i < 20; i++) Host.Frame(Finger(TouchPhase.Moved, 500 + i, 960), Finger(TouchPhase.Moved, 600 - i, 960, 1));
        Assert.InRange(camera.orthographicSize, 6.95f, 7.15f);
        // Spreading the fingers from 142 to 178 px apart brings the size back to about 6.
        for (int i = 1; i < 20; i++) Host.Frame(Finger(TouchPhase.Moved, 480 - i, 960), Finger(TouchPhase.Moved, 620 + i, 960, 1));
        Assert.InRange(camera.orthographicSize, 5.85f, 6.05f);
    }

    [Fact]
    public void PinchingTheHeldObjectStepsItsSizeWithinZeroToTwo()
    {
        Level();
        var pillar = Body("Pillar", new Vector3(0, 1, 0), 1);
        Host.Frame();
        Tap(540, 960);
        // With the pillar held, a pinch resizes it instead of the camera. A spread grows it from 1
        // to the largest size, 2.
        Pinch(160);
        Assert.Equal(2, pillar.currentSize);
        Assert.Contains("play ZoomIn", Printed());
        // It is already at size 2, so growing fails with Error2 and leaves the size alone.
        Pinch(160);
        Assert.Equal(2, pillar.currentSize);
        Assert.Contains("play Error2", Printed());
        Pinch(60);
        Pinch(60, 2); // finger ids past the touch count
        Assert.Equal(0, pillar.currentSize);
        Assert.Contains("play Shrink", Printed());
        Pinch(60);
        Assert.Contains("play Error2", Printed());
        Host.Run(0.2f);
        // The scale follows the size after a short delay, reaching the size-0 scale within 0.2 s.
        Assert.Equal(Sizes[0], pillar.transform.localScale);
    }

    [Fact]
    public void PillarsOfTheRightSizeFinishTheLevelAndTheLastLevelReturnsToTheLobby()
    {
        Manager();
        // Scene 0 is an empty lobby. Scenes 1 and 2 each build three targets at z 5 and three
        // pillars at z -5, where target and pillar n both take size n.
        Host.AddScene(() => { });
        for (int level = 1; level < 3; level++)
        {
            Host.AddScene(() =>
            {
                for (int size = 0; size < 3; size++)
                {
                    var target = Make("Target" + size).AddComponent<PillarTrigger>();
                    target.TriggerName = "Pillar";
                    target.TakeSize = size;
                    target.transform.position = new Vector3(size * 3, 0, 5);
                    target.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                    Body("Pillar" + size, new Vector3(size * 3, 0, -5), size);
                }
            });
        }
        // This frame lets the manager start before the first level loads.
        Host.Frame();
        SceneManager.LoadScene(1);

        var wrong = Host.Find("Pillar1").transform;
        // Pillar1 has size 1 but Target0 takes size 0, so it is neither accepted nor parented.
        wrong.position = Host.Find("Target0").transform.position;
        Host.Frame();
        Assert.DoesNotContain("PillarCorrect", Printed());
        Assert.Null(wrong.parent);

        for (int level = 1; level < 3; level++)
        {
            var printed = "";
            for (int size = 0; size < 3; size++)
            {
                var target = Host.Find("Target" + size).transform;
                var pillar = Host.Find("Pillar" + size).transform;
                // Placed half a unit above its target, a matching pillar snaps onto the target's
                // position and becomes its child.
                pillar.position = target.position + new Vector3(0, 0.5f, 0);
                Host.Frame();
                printed = Printed();
                Assert.Contains("play PillarCorrect", printed);
                Assert.Same(target, pillar.parent);
                Assert.Equal(target.position, pillar.position);
            }
            // The third correct pillar in a level also plays CompleteLevel.
            Assert.Contains("play CompleteLevel", printed);
            Host.Run(2.1f);
            // About 2 s later level 1 loads scene 2, and the last level returns to the lobby,
            // scene 0.
            Assert.Contains(level == 1 ? "[scene] load 2" : "[scene] load 0", Printed());
            // The saved level is 2 after both levels, so finishing the last level does not raise
            // it further.
            Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        }
    }

    [Fact]
    public void CloudWindFollowsItsSizeAndFlattensTheSandOnce()
    {
        var cloud = Op<CloudOperation>("Cloud", 1);
        cloud.wind = Make("Wind").AddComponent<ParticleSystem>();
        var heap = Make("Heap").transform;
        cloud.sandHeaps = new[] { heap };
        Host.Frame();
        // Growing the cloud from 1 to 2 sets the wind's start speed and emission rate to 7.
        cloud.OnZoom(ZoomType.In);
        Assert.Equal(7, cloud.wind.main.startSpeed);
        Assert.Equal(7, cloud.wind.emission.rateOverTime);
        // After about 8 s at the larger size the heap is flattened to zero height.
        Host.Run(8.1f);
        Assert.Equal(0, heap.localScale.y);

        heap.localScale = Vector3.one;
        cloud.OnZoom(ZoomType.Out);
        // At size 1 the emission rate drops to 4.
        Assert.Equal(4, cloud.wind.emission.rateOverTime);
        cloud.OnZoom(ZoomType.In);
        Host.Run(8.1f);
        // Growing again does not flatten the restored heap, so the flattening happens only once.
        Assert.Equal(1, heap.localScale.y);
    }

    [Fact]
    public void GeneratorLidFollowsItsSizeUntilThreeBatteriesStartIt()
    {
        var generator = Op<GeneratorOperation>("Generator", 1);
        generator.OpenLid = Make("OpenLid", active: false);
        generator.CloseLid = Make("CloseLid");
        generator.generatorBatteryTra = Make("Batteries").transform;
        generator.stoneCubeTra = Make("Stone").transform;
        generator.gameObject.AddComponent<AudioSource>();
        // Growing opens the lid with ChestOpen, and shrinking closes it with ChestClose.
        generator.OnZoom(ZoomType.In);
        Assert.True(generator.OpenLid.activeSelf);
        Assert.False(generator.CloseLid.activeSelf);
        Assert.Contains("play ChestOpen", Printed());
        generator.OnZoom(ZoomType.Out);
        Assert.True(generator.CloseLid.activeSelf);
        Assert.Contains("play ChestClose", Printed());

        for (int i = 0; i < 3; i++)
        {
            var slot = Slot<GeneratorTrigger>("Battery", 0);
            slot.generatorOperation = generator;
            // Each of the three slots takes a size-0 Battery tied to the same generator. After the
            // third one the stone sinks to y -2 within about 2 s.
            Drop("Battery", slot, 0);
        }
        Host.Run(2.1f);
        Assert.Equal(-2, generator.stoneCubeTra.position.y, 3);
        generator.OnZoom(ZoomType.In);
        // Once the generator has started, a zoom no longer changes its size.
        Assert.Equal(1, generator.currentSize);
    }

    [Fact]
    public void ChargesAppearAtTheLargestSize()
    {
        var moon = Op<MoonOperation>("Moon", 1);
        moon.seaTra = Make("Sea").transform;
        moon.shipTra = Make("Ship").transform;
        moon.chargeObj = Make("MoonCharge", active: false);
        moon.seaScaleVec3 = moon.shipScaleVec3 = Sizes;
        var penguin = Op<PenguinOperation>("Penguin", 1);
        penguin.floneTra = Make("Flone").transform;
        penguin.charge = Make("PenguinCharge", active: false);
        var snowman = Op<SnowmanOperation>("Snowman", 1);
        snowman.transform.position = new Vector3(3, 0, 3);
        snowman.charge = Make("SnowmanCharge", active: false);

        // All three grow from 1 to 2, the largest size. Within 1.1 s each shows its charge, and
        // the sea takes the largest scale.
        moon.OnZoom(ZoomType.In);
        penguin.OnZoom(ZoomType.In);
        snowman.OnZoom(ZoomType.In);
        Assert.Contains("play CorrectSound", Printed());
        Host.Run(1.1f);
        Assert.True(moon.chargeObj.activeSelf);
        Assert.Equal(Sizes[2], moon.seaTra.localScale);
        Assert.True(penguin.charge.activeSelf);
        Assert.Equal(2, penguin.floneTra.position.y, 3);
        Assert.True(snowman.charge.activeSelf);
        // The snowman's charge is moved onto the snowman itself, at 3, 0, 3.
        Assert.Equal(snowman.transform.position, snowman.charge.transform.position);
    }

    [Fact]
    public void ShrinkingThePalmtreeToZeroSteamsOnce()
    {
        var palm = Op<PalmtreeOperation>("Palmtree", 1);
        palm.water = Make("Water").transform;
        palm.leafes = Make("Leaves").transform;
        palm.vapour = Make("Vapour").AddComponent<ParticleSystem>();
        // Shrinking from 1 to 0 starts the vapour and plays SizzlingWater. After 3.7 s the water
        // stands at y 1.7.
        palm.OnZoom(ZoomType.Out);
        Assert.True(palm.vapour.isPlaying);
        Assert.Contains("play SizzlingWater", Printed());
        Host.Run(3.7f);
        Assert.Equal(1.7f, palm.water.position.y, 3);
        palm.OnZoom(ZoomType.In);
        palm.OnZoom(ZoomType.Out);
        // Growing and shrinking again gives no second steam.
        Assert.DoesNotContain("SizzlingWater", Printed());
    }

    [Fact]
    public void ShowBoxRevealsOnOpeningAndNeverAgainAfterClosing()
    {
        var box = Op<ShowOperation>("Box", 1);
        box.transform.position = new Vector3(1, 0, 1);
        box.openLid = Make("OpenLid", active: false);
        box.closeLid = Make("CloseLid");
        var shown = box.showObj = Make("Gift", active: false);
        box.OnZoom(ZoomType.In);
        Assert.True(box.openLid.activeSelf);
        Assert.True(shown.activeSelf);
        // The gift appears one unit above the box.
        Assert.Equal(new Vector3(1, 1, 1), shown.transform.position);
        box.OnZoom(ZoomType.Out);
        Assert.True(box.closeLid.activeSelf);
        shown.SetActive(false);
        // Once the box has closed, opening it again leaves the hidden gift hidden.
        box.OnZoom(ZoomType.In);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void TwoBallsOneSizeBelowTheirBasesFormTheSnowman()
    {
        var snowman = Op<SnowmanOperation>("Snowman", 1);
        snowman.snowballObj = Make("Snowballs");
        snowman.gameObject.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            var spot = Spot<SnowmanTrigger>();
            spot.TriggerName = "Ball";
            spot.snowmanOperation = snowman;
            // Each spot has a base of size 2 and accepts only a ball one size smaller.
            spot.mineOperation = Op<CommonOperation>("Base", 2);
            spot.mineOperation.transform.position = new Vector3(0, 0, i);
            // A ball as large as the base stays unparented. A size-1 ball is parented to the spot.
            Assert.Null(Drop("Ball", spot, 2).transform.parent);
            Assert.Same(spot.transform, Drop("Ball", spot, 1).transform.parent);
        }
        Assert.Contains("play CorrectSound", Printed());
        Assert.True(snowman.gameObject.activeSelf);
        Assert.False(snowman.snowballObj.activeSelf);
        // When both balls are in, the snowman appears at the second base, z 1, and the loose
        // snowballs are hidden.
        Assert.Equal(new Vector3(0, 0, 1), snowman.transform.position);
    }

    [Fact]
    public void SunSizeSetsTheSeason()
    {
        var sun = Op<SunOperation>("Sun", 1);
        sun.spring = Make("Spring", active: false);
        sun.autumn = Make("Autumn");
        sun.winter = Make("Winter", active: false);
        sun.groundCubeTra = Make("Ground").transform;
        var terrain = Make("Terrain").AddComponent<MeshRenderer>();
        sun.terrains = new Renderer[] { terrain };
        var leaf = Make("Leaf");
        var leafMesh = Make("LeafMesh", leaf).AddComponent<MeshRenderer>();
        sun.Leafes = new[] { leaf };
        sun.terrainTexture = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
        sun.floorMesh = Make("Floor").AddComponent<MeshRenderer>();
        sun.particleSystems = new[] { Make("Blossom", active: false), Make("FallingLeaves"), Make("Snow", active: false) };
        sun.treeOperation = Op<CommonOperation>("Tree", 2);
        sun.birdNest = Make("Nest", active: false);
        sun.charge = Make("Charge", active: false);

        // Size 2 turns autumn off and gives the terrain the first texture.
        sun.OnZoom(ZoomType.In);
        Assert.False(sun.autumn.activeSelf);
        Assert.Same(sun.terrainTexture[0], terrain.material.mainTexture);
        sun.OnZoom(ZoomType.Out);
        Assert.False(sun.spring.activeSelf);
        // Size 1 turns spring off and tints the leaf mesh green, 106/255.
        Assert.Equal(106f / 255, leafMesh.material.color.g, 3);
        sun.OnZoom(ZoomType.Out);
        // Size 0 hides the leaves, uses the third texture, and shows the bird nest and charge.
        Assert.False(leaf.activeSelf);
        Assert.Same(sun.terrainTexture[2], terrain.material.mainTexture);
        Assert.True(sun.birdNest.activeSelf && sun.charge.activeSelf);
        sun.OnZoom(ZoomType.In);
        // Growing back to 1 turns winter off and brings the leaves back.
        Assert.False(sun.winter.activeSelf);
        Assert.True(leaf.activeSelf);
    }

    [Fact]
    public void PuzzleTriggersFireOnceForTheirNameAndSize()
    {
        var piramide = Slot<PiramideTrigger>("Key", 1);
        piramide.piramideTra = Make("Piramide").transform;
        var rocket = Slot<RocketTrigger>("Fuel", 2);
        rocket.rocket = Make("Rocket").transform;
        var show = Slot<ShowTrigger>("Gem", 0);
        var door = Make("Door", active: false);
        show.showObj = new[] { door };
        show.audioName = "ChestOpen";

        // A Key of the wrong size and a wrong name of the right size both leave the pyramid
        // untouched.
        Drop("Key", piramide, 2);
        Drop("Lock", piramide, 1);
        Assert.DoesNotContain("CorrectSound", Printed());
        Drop("Key", piramide, 1);
        Drop("Fuel", rocket, 2);
        Drop("Gem", show, 0);
        var fired = Printed();
        Assert.Contains("play CorrectSound", fired);
        Assert.Contains("play ChestOpen", fired);
        Assert.True(door.activeSelf);
        // Within 5.1 s the pyramid has risen to y 2.3 and the rocket to y 20.
        Host.Run(5.1f);
        Assert.Equal(2.3f, piramide.piramideTra.position.y, 3);
        Assert.Equal(20, rocket.rocket.position.y, 3);
        // A second correct Key fires nothing, so each trigger fires only once.
        Drop("Key", piramide, 1);
        Assert.DoesNotContain("CorrectSound", Printed());
    }

    [Fact]
    public void RoverDrivesOutWithItsLoadAndTheFlagBringsItBack()
    {
        Manager();
        Host.Frame();
        var rover = Slot<RoverTrigger>("Crate", 1);
        rover.charge3 = Make("Charge3", active: false);
        rover.charge2 = Make("Charge2", rover.gameObject).transform;
        var flag = Spot<FlagTrigger>();
        flag.TriggerName = "Flag";
        flag.roverTrigger = rover;
        // Loading the rover shows charge3, and within about 3 s it drives out to z 20.
        Drop("Crate", rover, 1);
        Assert.True(rover.charge3.activeSelf);
        Host.Run(3.1f);
        Assert.Equal(20, rover.transform.position.z, 3);

        // The flag spot's TakeSize is left unset, and a size-0 flag brings the rover back with a
        // horn.
        Drop("Flag", flag, 0);
        Assert.Contains("play CarHorn", Printed());
        Host.Run(4.8f);
        // charge2 stays on the rover until about 5 s after the flag. By then the rover is home at
        // z 0 and charge2 has been detached.
        Assert.Same(rover.transform, rover.charge2.parent);
        Host.Run(0.3f);
        Assert.Equal(0, rover.transform.position.z, 3);
        Assert.Null(rover.charge2.parent);
        // A second flag does nothing.
        Drop("Flag", flag, 0);
        Assert.DoesNotContain("CarHorn", Printed());
    }

    [Fact]
    public void IceMeltsUnderAnyMatchingObjectOnceAndASnowballOnlyAtItsSize()
    {
        var ice = Spot<IceCubeTrigger>();
        ice.TriggerName = "Sun";
        ice.charge = Make("Charge", Make("Holder"));
        ice.charge.AddComponent<Rigidbody>().isKinematic = true;
        ice.charge.AddComponent<BoxCollider>().enabled = false;
        // The ice's TakeSize is left unset, and a size-0 object melts it. The charge is freed to
        // fall: it becomes non-kinematic, its collider is enabled and it is unparented.
        var melter = Drop("Sun", ice, 0);
        Assert.False(ice.charge.GetComponent<Rigidbody>().isKinematic);
        Assert.True(ice.charge.GetComponent<BoxCollider>().enabled);
        Assert.Null(ice.charge.transform.parent);
        Assert.Contains("play SizzlingWater", Printed());
        Host.Run(5.1f);
        // The object that melted the ice has shrunk to nothing within 5.1 s.
        Assert.Equal(Vector3.zero, melter.transform.localScale);
        Drop("Sun", ice, 2);
        Assert.DoesNotContain("SizzlingWater", Printed());

        var snowball = Spot<SnowballTrigger>();
        snowball.TriggerName = "Sun";
        snowball.TakeSize = 2;
        snowball.charge = Make("SnowCharge", active: false);
        // The snowball takes only size 2, so a size-1 object leaves the charge hidden.
        Drop("Sun", snowball, 1);
        Assert.False(snowball.charge.activeSelf);
        var sun = Drop("Sun", snowball, 2);
        Assert.True(snowball.charge.activeSelf);
        // The revealed charge is moved to the object that melted it.
        Assert.Equal(sun.transform.position, snowball.charge.transform.position);
        Assert.Contains("play SizzlingWater", Printed());
    }

    [Fact]
    public void HintButtonShowsTheAdThenTypesTheHintOverFiveSeconds()
    {
        Manager();
        var ui = GameUI();
        var text = Host.Find("GameUI/HintText").GetComponent<Text>();
        Host.Frame();
        Host.Press("GameUI/HintButton");
        // Pressing the hint button first shows an ad.
        Assert.Contains("[ad] show", Printed());
        Host.Run(2.5f);
        // Halfway through, only part of the hint has been typed. It is complete after about 5 s.
        Assert.InRange(text.text.Length, 1, ui.hint.Length - 1);
        Host.Run(2.6f);
        Assert.Equal(ui.hint, text.text);
    }

    [Fact]
    public void MenuOpensClosesTogglesMusicResetsAndGoesBackToTheLobby()
    {
        Manager();
        Host.AddScene(() => { });
        // Scene 1 builds the game UI, so it is rebuilt on every reload.
        Host.AddScene(() => GameUI());
        Host.Frame();
        SceneManager.LoadScene(1);
        Host.Frame();
        Host.Press("GameUI/Menu");
        Assert.True(Host.Find("GameUI/Mask").activeSelf);
        Printed();
        // Music toggles: the first press pauses BGM0 and the second resumes it.
        Host.Press("GameUI/Mask/Music");
        Assert.Contains("[audio] pause BGM0", Printed());
        Host.Press("GameUI/Mask/Music");
        Assert.Contains("[audio] unpause BGM0", Printed());
        Host.Press("GameUI/Mask/Close");
        Assert.False(Host.Find("GameUI/Mask").activeSelf);

        Host.Press("GameUI/Menu");
        Host.Press("GameUI/Mask/Reset");
        Host.Run(2.1f);
        // Reset reloads the current level about 2 s later.
        Assert.Contains("[scene] load 1", Printed());
        Host.Press("GameUI/Menu");
        Host.Press("GameUI/Mask/Labby");
        Host.Run(2.1f);
        // The lobby button loads scene 0 after the same delay.
        Assert.Contains("[scene] load 0", Printed());
    }
}
