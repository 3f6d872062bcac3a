/*
 * Checks the rules under the job tests by calling the game's classes directly in the test process,
 * stepping the engine with Engine.Run and Engine.Step. The static constructor points PREFS_FILE at
 * a fresh temporary file before any test touches DataManager.Instance. That instance and the Input
 * and RenderSettings statics are shared, so test parallelization is turned off and tests reset
 * what they change. printed captures console text, inactive builds objects whose fields are set
 * before they wake, and inGameScene loads GameScene and quits it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on, called on the game's own classes in the test process.
public class RuleTests
{
    /// <summary>
    /// Runs before any test in this class, so DataManager's first use reads and writes this
    /// temporary file.
    /// </summary>
    static RuleTests()
    {
        Environment.SetEnvironmentVariable("PREFS_FILE", Play.newPrefs());
    }

    static DataManager data
    {
        get { return DataManager.Instance; }
    }

    static void freshProgress()
    {
        // The pack and level indexes are reset too, because tests set them.
        data.persistentObject.resetProgress();
        data.currentPack = 0;
        data.currentLevel = 0;
    }

    static string printed(Action action)
    {
        // Console.Out is swapped for a buffer and restored in finally even if the action throws,
        // so later output still reaches the real console.
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(console); }
        return writer.ToString();
    }

    // An inactive object with these components, woken once the test has set their fields.
    static GameObject inactive(params Type[] components)
    {
        // The object is named after the first type, so at least one type must be given.
        GameObject go = new GameObject(components[0].Name);
        go.SetActive(false);
        foreach (Type type in components)
            typeof(GameObject).GetMethods().First(m => m.Name == "AddComponent" && m.IsGenericMethod).MakeGenericMethod(type).Invoke(go, null);
        return go;
    }

    // The game scene that example/Scenes.cs builds, on its title screen.
    static void inGameScene(Action test)
    {
        Scenes.register();
        Engine.LoadLevel("GameScene");
        try
        {
            // Half a second lets the scene reach its title screen before the test clicks.
            Engine.Run(0.5f);
            test();
        }
        finally { Engine.Quit(); }
    }

    static void click(string path)
    {
        UICamera.Click(Engine.Find(path));
        // One second lets the click's screen transition finish.
        Engine.Run(1);
    }

    [Fact]
    public void completingALevelKeepsTheBestStarsAndUnlocksTheNext()
    {
        freshProgress();
        data.currentLevel = 3;
        // Completing level 3 with 2 stars and then 1 keeps the best, 2, and unlocks level 4 only.
        data.levelComplete(2);
        data.levelComplete(1);
        Assert.Equal(2, data.persistentObject.starsLevels[3]);
        Assert.True(data.isLevelActive(0, 4));
        Assert.False(data.isLevelActive(0, 5));
        // Level 3 itself is still locked, so its stars don't count.
        Assert.Equal(0m, data.totalStars);
        data.persistentObject.unlockLevels[3] = true;
        // Once level 3 is unlocked, its 2 stars count toward the total.
        Assert.Equal(2m, data.totalStars);
        // The first level is always open.
        Assert.True(data.isLevelActive(0, 0));
    }

    [Fact]
    public void theNextLevelStaysInsideThePack()
    {
        freshProgress();
        data.currentLevel = 11;
        // Level 11 is the pack's last, so setNextLevel leaves it where it is, while level 4 moves
        // to 5.
        Assert.True(data.isLastLevel);
        data.setNextLevel();
        Assert.Equal(11, data.currentLevel);
        data.currentLevel = 4;
        data.setNextLevel();
        Assert.Equal(5, data.currentLevel);
    }

    [Fact]
    public void resetProgressKeepsDiamondsAndSettings()
    {
        freshProgress();
        data.persistentObject.diamonds = 7;
        data.persistentObject.steerType = SteerType.BAR;
        // A bought car and an unlocked level are cleared by resetProgress, but diamonds and the
        // steering type stay.
        data.buyNewCar(2);
        data.persistentObject.unlockLevels[2] = true;
        data.resetProgress();
        Assert.False(data.persistentObject.boughtCars[2]);
        Assert.False(data.persistentObject.unlockLevels[2]);
        Assert.Equal(7, data.persistentObject.diamonds);
        Assert.Equal(SteerType.BAR, data.persistentObject.steerType);
    }

    [Fact]
    public void starsFollowTheTimeLimits()
    {
        // The object stays inactive so the HUD never wakes, and finalStars is read from the fields
        // alone.
        GameObject go = new GameObject("Hud");
        go.SetActive(false);
        GameHud hud = go.AddComponent<GameHud>();
        hud.currentLevel = go.AddComponent<LevelClass>();
        hud.currentLevel.timeLevel = new float[] { 30, 60, 90 };
        // Two stars, under 60 s, are seen in the level's job test.
        hud.levelTime = 29;
        // With limits 30, 60 and 90, a time of 29 s is under all of them for 3 stars, and 61 s is
        // only under 90 for 1 star.
        Assert.Equal(3, hud.finalStars);
        hud.levelTime = 61;
        Assert.Equal(1, hud.finalStars);
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void utilParkingWrapsAnglesAndFormatsTime()
    {
        // 270 wraps to 270 − 360 = −90, and 190 wraps to −170. From 350 to 10 the short way is 20°
        // across zero. FormatSeconds(75.25) gives 1 minute, 15 seconds and 25 hundredths.
        Assert.Equal(-90f, UtilParking.NormalizeAngleDeg(270), 3);
        Assert.Equal(-170f, UtilParking.NormalizeAngleDeg(190), 3);
        Assert.Equal(20f, UtilParking.ShortAngleDifDeg(10, 350), 3);
        Assert.Equal("01:15:25", UtilParking.FormatSeconds(75.25f));
        Assert.Equal("00:00:00", UtilParking.FormatSeconds(0));
    }

    [Fact]
    public void tiltSteersOnlyInBarModeOutsideItsDeadZoneAndTheSumIsClamped()
    {
        GameObject go = new GameObject("Controls");
        go.SetActive(false);
        GameController controller = go.AddComponent<GameController>();
        // Every array the controller reads is set, with the steering-wheel, arrow and button ones
        // empty, so only the tilt and axis inputs act.
        controller.leftControls = new[] { new GameObject(), new GameObject() };
        controller.rightControls = new[] { new GameObject(), new GameObject() };
        controller.wheelGameObjects = controller.arrowGameObjects = new GameObject[0];
        controller.wheelControllers = new SteeringWheelScript[0];
        controller.leftSteerButtons = controller.rightSteerButtons = controller.throttleButtons = controller.brakeButtons = new IsPressedButton[0];
        data.persistentObject.steerType = SteerType.BAR;
        data.persistentObject.steerSensitivity = 0.5f;
        go.SetActive(true);
        // A 0.05 tilt lies inside the dead zone, so steer stays 0.
        Input.acceleration = new Vector3(0.05f, 0, 0);
        Engine.Run(1);
        Assert.Equal(0f, controller.steer);
        // Full left tilt steers fully left, as full right tilt steers fully right.
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Engine.Run(1);
        // With sensitivity 0.5, a −0.5 tilt gives −0.6.
        Assert.Equal(-0.6f, controller.steer, 4);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        // Adding a full Horizontal axis to the 0.5 tilt still leaves steer at 0.6.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.Equal(0.6f, controller.steer, 3);
        // In arrow mode the tilt is ignored, so with the axis back at 0 steer is 0 after one step.
        data.persistentObject.steerType = SteerType.ARROW;
        Input.SetAxis("Horizontal", 0);
        Engine.Step();
        Assert.Equal(0f, controller.steer);
        // Restores the shared tilt and steering type for the other tests.
        Input.acceleration = Vector3.zero;
        data.persistentObject.steerType = 0;
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void goingToTheBackgroundSavesProgressAndComingBackWritesNothing()
    {
        string file = Environment.GetEnvironmentVariable("PREFS_FILE");
        data.persistentObject.diamonds = 77;
        // Deleting the file first shows that returning from the background writes nothing.
        File.Delete(file);
        data.gameObject.SendMessage("OnApplicationPause", false);
        Assert.False(File.Exists(file));
        data.gameObject.SendMessage("OnApplicationPause", true);
        // Going to the background stores the progress in ObscuredPrefs under the persistent data
        // key.
        Assert.Contains("\"diamonds\":77", ObscuredPrefs.GetString(DataManager.PERSISTENT_DATA_TAG));
    }

    [Fact]
    public void aPaidPackAddsItsDiamondsIsReportedOnceAsPaidAndStopsTheAds()
    {
        inGameScene(() =>
        {
            // Test mode is switched off, and the paid user type is cleared, so purchases are
            // reported and the first one marks the user as paid.
            GameManager.Instance.isTest = false;
            PersistentObjectData saved = data.persistentObject;
            saved.analyticsUserType = false;
            saved.isShowingAds = true;
            saved.diamonds = 5;
            click(menu + "RemoveAds");
            Func<string> buy = () => printed(() =>
            {
                // Queues a completed 1.99 USD purchase for the next buy before the pack is
                // clicked.
                Unibiller.CompleteNextPurchaseForTest(1.99m, "USD");
                click(store + "Packs/Pack1");
            });
            string first = buy(), second = buy();
            Assert.Contains("Analytics: transaction PurchaseCoins PurchaseCoins 1.99 0 0 USD", first);
            Assert.Contains("Analytics: event UserType UserPaid UserPaid 1", first);
            Assert.Contains("Analytics: transaction", second);
            Assert.DoesNotContain("UserType", second);
            // Each Pack1 buy adds 50 diamonds: 5 + 50 + 50 = 105.
            Assert.Equal(105, saved.diamonds);
            Assert.False(saved.isShowingAds);
            click(store + "Back");
            // Once ads stop, the title screen hides the remove-ads button.
            Assert.False(Engine.Find(menu + "RemoveAds").activeSelf);
        });
    }

    [Fact]
    public void streetFlaresDimWithDistanceAndTheMapKeepsItsSkyAndClearsItsLightmapsWhenOff()
    {
        // The map carries the ambient light and lightmap switch, the camera is tagged main, and
        // two flares are set 20 and 200 units away.
        GameObject map = inactive(typeof(AmbientLight), typeof(LightmapEnable)), camera = inactive(typeof(Camera)),
            near = inactive(typeof(DimFlares), typeof(LensFlare)), far = inactive(typeof(DimFlares), typeof(LensFlare));
        Material sky = new Material(Shader.Find("sky"));
        map.GetComponent<AmbientLight>().skyMat = sky;
        camera.tag = "MainCamera";
        near.transform.position = new Vector3(0, 0, 20);
        far.transform.position = new Vector3(0, 0, 200);
        GameObject[] all = { map, camera, near, far };
        foreach (GameObject go in all)
            go.SetActive(true);
        Engine.Run(1.1f);
        // 7 / (2.5 × 20) = 0.14 for the near flare, while the far one is dimmed to 0.
        Assert.Equal(7f / (2.5f * 20), near.GetComponent<LensFlare>().brightness, 3);
        Assert.Equal(0f, far.GetComponent<LensFlare>().brightness);
        // Clearing the skybox is undone on the next step, because the map sets its sky again.
        RenderSettings.skybox = null;
        Engine.Step();
        Assert.Same(sky, RenderSettings.skybox);
        map.SetActive(false);
        // Turning the map off clears the lightmaps.
        Assert.Null(LightmapSettings.lightmaps);
        foreach (GameObject go in all)
            Object.DestroyImmediate(go);
    }

    [Fact]
    public void aSecondNamedTweenOfTheSameNameIsRefusedAndAlphaResetsOnEnable()
    {
        GameObject faded = inactive(typeof(UISprite), typeof(SetAlpha)), first = inactive(typeof(TweenList)), second = inactive(typeof(TweenList));
        faded.GetComponent<SetAlpha>().onEnable = true;
        faded.GetComponent<SetAlpha>().alpha = 0.5f;
        first.GetComponent<TweenList>().localTweens = new[] { new TweenList.CustomNguiTween { name = "fade", tweens = new[] { faded } } };
        second.GetComponent<TweenList>().localTweens = new[] { new TweenList.CustomNguiTween { name = "fade", tweens = new GameObject[0] } };
        first.SetActive(true);
        // Waking a second tween list with a name already in use prints the refusal.
        Assert.Contains("There is another tween with the same name", printed(() => second.SetActive(true)));
        faded.SetActive(true);
        // Enabling the sprite sets its alpha to the configured 0.5.
        Assert.Equal(0.5f, faded.GetComponent<UISprite>().alpha);
        foreach (GameObject go in new[] { faded, first, second })
            Object.DestroyImmediate(go);
    }

    [Fact]
    public void stretchingFitsTheWholePanelIntoTheScreen()
    {
        // Two panels under one UI root camera, one wider and one taller than the screen's shape.
        GameObject root = inactive(typeof(UIRoot), typeof(Camera)), wide = inactive(typeof(ScaleStretch)), tall = inactive(typeof(ScaleStretch));
        wide.GetComponent<ScaleStretch>().panelRect = new Vector2(1600, 600);
        tall.GetComponent<ScaleStretch>().panelRect = new Vector2(640, 480);
        foreach (GameObject go in new[] { wide, tall })
        {
            go.transform.SetParent(root.transform, false);
            go.GetComponent<ScaleStretch>().mCamera = root.GetComponent<Camera>();
            go.SetActive(true);
        }
        root.SetActive(true);
        Engine.Step();
        // Each panel is scaled so that all of it fits: the wide panel ends at scale 1.2 in x and
        // the tall one at scale 2 in y.
        Assert.Equal(1.2f, wide.transform.localScale.x, 3);
        Assert.Equal(2f, tall.transform.localScale.y, 3);
        Object.DestroyImmediate(root);
    }
}
