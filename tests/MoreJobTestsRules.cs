using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The rules under saving, purchases, ads, the cursor, the car and map effects and the UI helpers, in the test process.
public class MoreRuleTests
{
    static MoreRuleTests()
    {
        Environment.SetEnvironmentVariable("PREFS_FILE", Play.newPrefs());
    }

    static string printed(Action action)
    {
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
        GameObject go = new GameObject(components[0].Name);
        go.SetActive(false);
        foreach (Type type in components)
            typeof(GameObject).GetMethods().First(m => m.Name == "AddComponent" && m.IsGenericMethod).MakeGenericMethod(type).Invoke(go, null);
        return go;
    }

    static void inGameScene(Action test)
    {
        Scenes.register();
        Engine.LoadLevel("GameScene");
        try
        {
            Engine.Run(0.5f);
            test();
        }
        finally { Engine.Quit(); }
    }

    [Fact]
    public void goingToTheBackgroundSavesProgressAndComingBackWritesNothing()
    {
        string file = Environment.GetEnvironmentVariable("PREFS_FILE");
        DataManager.Instance.persistentObject.diamonds = 77;
        File.Delete(file);
        DataManager.Instance.gameObject.SendMessage("OnApplicationPause", false);
        Assert.False(File.Exists(file));
        DataManager.Instance.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Contains("\"diamonds\":77", ObscuredPrefs.GetString(DataManager.PERSISTENT_DATA_TAG));
    }

    [Fact]
    public void aCompletedPackPurchaseIsReportedOnceAsPaidAddsItsDiamondsAndStopsTheAds()
    {
        inGameScene(() =>
        {
            GameManager.Instance.isTest = false;
            PersistentObjectData data = DataManager.Instance.persistentObject;
            data.analyticsUserType = false;
            data.isShowingAds = true;
            int diamonds = data.diamonds;
            Action buy = () =>
            {
                StoreManager.Instance.buyDiamondPack(1, 50);
                Unibiller.CompletePurchaseForTest("pack", 1.99m, "USD");
            };
            string first = printed(buy), second = printed(buy);
            Assert.Contains("Analytics: transaction PurchaseCoins PurchaseCoins 1.99 0 0 USD", first);
            Assert.Contains("Analytics: event UserType UserPaid UserPaid 1", first);
            Assert.Contains("Analytics: transaction", second);
            Assert.DoesNotContain("UserType", second);
            Assert.Equal(diamonds + 100, data.diamonds);
            Assert.False(data.isShowingAds);
        });
    }

    [Fact]
    public void anAdTurnsTouchesOffWhileItShowsThenBackOnWithTheMusic()
    {
        inGameScene(() =>
        {
            UICamera touches = Engine.Find("/UI Root/Camera").GetComponent<UICamera>();
            bool during = true;
            string output = printed(() => UnityAdsManager.Instance.ShowAds(() => during = touches.enabled));
            Assert.False(during);
            Assert.True(touches.enabled);
            Assert.Contains("Unity Ads : Finished", output);
            Assert.Contains("PlayMusic AmbianceMusic1", output);
        });
    }

    [Fact]
    public void onTheDesktopTheCursorChangesOverButtonsOnlyAndOnMobileNever()
    {
        GameObject button = inactive(typeof(UISprite), typeof(UIButton)), picture = inactive(typeof(UISprite)), go = inactive(typeof(CursorScript));
        CursorScript cursor = go.GetComponent<CursorScript>();
        cursor.PointerCursor = new Texture2D(8, 8) { name = "pointer" };
        cursor.HoverCursor = new Texture2D(8, 8) { name = "hover" };
        Func<GameObject, string> over = hovered => printed(() =>
        {
            UICamera.hoveredObject = hovered;
            Engine.Step();
        });
        try
        {
            Application.SetPlatform("desktop");
            go.SetActive(true);
            Assert.Contains("Cursor: pointer", over(null));
            Assert.Contains("Cursor: hover", over(button));
            Assert.Contains("Cursor: pointer", over(picture));
            Application.SetPlatform("mobile");
            Assert.DoesNotContain("Cursor", over(button));
        }
        finally
        {
            Application.SetPlatform("mobile");
            UICamera.hoveredObject = null;
            Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void aFlippedCarRightsItselfOnceAfterThreeStillSecondsAndItsShadowStaysFlat()
    {
        GameObject car = inactive(typeof(Rigidbody), typeof(CarSelfRighting)), shadow = inactive(typeof(CarShadow));
        shadow.transform.SetParent(car.transform, false);
        shadow.SetActive(true);
        car.transform.rotation = Quaternion.Euler(0, 30, 180);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
        car.SetActive(true);
        Engine.Run(4);
        Assert.True(car.transform.up.y < 0);
        Assert.Equal(1f, shadow.transform.up.y, 3);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Engine.Run(2.5f);
        Assert.True(car.transform.up.y < 0);
        Engine.Run(1);
        Assert.Equal(1f, car.transform.up.y, 3);
        Assert.Equal(1f, car.transform.position.y, 3);
        Assert.Equal(30f, car.transform.eulerAngles.y, 1);
        Object.DestroyImmediate(car);
    }

    [Fact]
    public void streetFlaresDimWithDistanceTheTrackScrollsWithTheCarAndTheMapSetsItsLighting()
    {
        GameObject map = inactive(typeof(AmbientLight), typeof(LightmapEnable)), camera = inactive(typeof(Camera)), car = inactive(typeof(Rigidbody)),
            near = inactive(typeof(DimFlares), typeof(LensFlare)), far = inactive(typeof(DimFlares), typeof(LensFlare)),
            track = inactive(typeof(Renderer), typeof(TrackRotation));
        Material sky = new Material(Shader.Find("sky"));
        map.GetComponent<AmbientLight>().skyMat = sky;
        map.GetComponent<LightmapEnable>().lightmapFar = new Texture2D(4, 4);
        camera.tag = "MainCamera";
        near.transform.position = new Vector3(0, 0, 20);
        far.transform.position = new Vector3(0, 0, 200);
        track.GetComponent<Renderer>().material = sky;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 4);
        track.GetComponent<TrackRotation>().playerCar = car.GetComponent<Rigidbody>();
        GameObject[] all = { map, camera, near, far, track, car };
        foreach (GameObject go in all)
            go.SetActive(true);
        Engine.Run(0.5f);
        Assert.Equal(1f, track.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x, 1);
        Engine.Run(0.6f);
        Assert.Equal(7f / (2.5f * 20), near.GetComponent<LensFlare>().brightness, 3);
        Assert.Equal(0f, far.GetComponent<LensFlare>().brightness);
        RenderSettings.skybox = null;
        Engine.Step();
        Assert.Same(sky, RenderSettings.skybox);
        Assert.Same(map.GetComponent<LightmapEnable>().lightmapFar, LightmapSettings.lightmaps.Single().lightmapFar);
        map.SetActive(false);
        Assert.Null(LightmapSettings.lightmaps);
        foreach (GameObject go in all)
            Object.DestroyImmediate(go);
    }

    [Fact]
    public void namedTweensPlayByNameASecondOfTheSameNameIsRefusedAndAlphaResetsOnEnable()
    {
        GameObject faded = inactive(typeof(UISprite), typeof(TweenAlpha), typeof(SetAlpha)), first = inactive(typeof(TweenList)), second = inactive(typeof(TweenList));
        TweenAlpha tween = faded.GetComponent<TweenAlpha>();
        tween.from = 0;
        tween.duration = 0.5f;
        tween.enabled = false;
        faded.GetComponent<SetAlpha>().onEnable = true;
        faded.GetComponent<SetAlpha>().alpha = 0.5f;
        faded.SetActive(true);
        first.GetComponent<TweenList>().localTweens = new[] { new TweenList.CustomNguiTween { name = "fade", tweens = new[] { faded } } };
        second.GetComponent<TweenList>().localTweens = new[] { new TweenList.CustomNguiTween { name = "fade", tweens = new GameObject[0] } };
        first.SetActive(true);
        Assert.Contains("There is another tween with the same name", printed(() => second.SetActive(true)));
        Func<Action<string>, float> play = how =>
        {
            how("fade");
            Engine.Run(0.6f);
            return faded.GetComponent<UISprite>().alpha;
        };
        Assert.Equal(1f, play(CustomSingleton<TweenManger>.Instance.playForward), 3);
        Assert.Equal(0f, play(CustomSingleton<TweenManger>.Instance.playReverse), 3);
        Object.DestroyImmediate(first);
        Object.DestroyImmediate(second);
        Assert.Equal(0f, play(CustomSingleton<TweenManger>.Instance.playForward), 3);
        faded.SetActive(false);
        faded.SetActive(true);
        Assert.Equal(0.5f, faded.GetComponent<UISprite>().alpha);
        Assert.Equal(1f, play(name => { }), 3);
        Object.DestroyImmediate(faded);
    }

    [Fact]
    public void stretchingFitsTheWholePanelIntoTheScreen()
    {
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
        Assert.Equal(1.2f, wide.transform.localScale.x, 3);
        Assert.Equal(2f, tall.transform.localScale.y, 3);
        Object.DestroyImmediate(root);
    }
}
