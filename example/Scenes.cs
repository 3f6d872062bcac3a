// The game's scenes, built in code from plain objects where the engine would load them from scene files.
// Missing art is a blank sprite, atlas or material; sizes and places are plain numbers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every object here comes from node, which parents it and copies the parent's layer. The helpers
/// at the bottom each add one UI or engine component. The scene builders then fill the scripts'
/// fields with the objects they create.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The UI root is put on this layer, and node copies a parent's layer to each child made after
    /// it, so the whole UI tree shares it. The UI camera's mask 1 &lt;&lt; 5, which is 32, shows
    /// only this layer.
    /// </summary>
    const int uiLayer = 5;
    /// <summary>
    /// One fade length shared by panels, the level table, stars, hearts, the parking bar and
    /// parking spots, so changing it changes them together.
    /// </summary>
    const float fadeTime = 0.3f;

    /// <summary>
    /// Only stores one builder per scene name; nothing is built until a scene is loaded. The game
    /// scene builder makes no managers, so it depends on the copies made by a scene loaded before
    /// it.
    /// </summary>
    public static void register()
    {
        // The project's script execution order: the skins hold their wheels before PlayerCar.OnEnable reads them.
        Engine.SetExecutionOrder(typeof(CarSkinElement), -1);
        Engine.RegisterScene("Preloader", () =>
        {
            // The preloader builds the managers for the mobile game type, then an intro animation
            // under a fresh UI root.
            managers(GameManager.GameType.Mobile);
            GameObject root = uiRoot("UI Root");
            // The sprite starts on the atlas's first entry: for 10 frames the atlas lists
            // "intro_00" to "intro_09".
            GameObject frames = sprite(root, "Animation", "intro_00");
            frames.GetComponent<UISprite>().atlas = atlas(root, "intro_", 10);
            frames.AddComponent<FramesAnimation>();
            // The delay goes on the CustomSpriteAnimation looked up after FramesAnimation is
            // added, so this line needs FramesAnimation to be or bring that component.
            frames.GetComponent<CustomSpriteAnimation>().delay = 0.1f;
            // Alpha runs from 1 to 0 over 0.5, a fade-out. Like every tween from the tween helper,
            // it stays disabled until a script starts it.
            tween(frames, 1, 0, 0.5f);
            component<Preloader>(root).animationObject = frames;
        });
        Engine.RegisterScene("Logo", () =>
        {
            managers(GameManager.GameType.Mobile);
            GameObject root = uiRoot("UI Root");
            GameObject logo = sprite(root, "Logo", "logo");
            logo.AddComponent<LogoButton>();
            tween(logo, 0, 1, 1f);
            // The logo scene shows one clickable logo that fades in over 1, and hands it to
            // Preloader1.
            component<Preloader1>(root).logo = logo;
        });
        Engine.RegisterScene("WebPreloader", () =>
        {
            // The Web game type here also selects the web cobrand inside managers.
            managers(GameManager.GameType.Web);
            GameObject root = uiRoot("UI Root");
            WebPreloader preloader = component<WebPreloader>(root);
            GameObject intro = sprite(root, "Intro", "intro");
            intro.AddComponent<IntroPanel>();
            TweenAlpha introTween = tween(intro, 0, 1, 2f);
            // Unlike the other tweens built here, this one is enabled at once, and its finish
            // calls the preloader's endAnimation.
            introTween.enabled = true;
            introTween.onFinished.Add(call(preloader, "endAnimation"));
            preloader.thumbsObject = node("Thumbs", root);
            // Three more-games buttons sit under the Thumbs object the preloader holds: two thumbs
            // with index 1 and 2, and a preloader-zone button with index 0.
            moreGames(preloader.thumbsObject, "Thumb1", MoreGamesButton.mZones.thumb1, 1);
            moreGames(preloader.thumbsObject, "Thumb2", MoreGamesButton.mZones.thumb2, 2);
            moreGames(preloader.thumbsObject, "MoreGames", MoreGamesButton.mZones.preloader, 0);
            // Skip names the same scene that is registered for the web game just below.
            component<NavigateToScene>(button(root, "Skip", "play")).sceneName = "WebGameScene";
        });
        Engine.RegisterScene("GameScene", gameScene);
        Engine.RegisterScene("WebGameScene", gameScene);
    }

    // The persistent managers, each on its own object; the first copy of each survives the scene loads.
    static void managers(GameManager.GameType gameType)
    {
        GameManager game = component<GameManager>(node("GameManager", null));
        game.gameType = gameType;
        game.isTest = false;
        game.bundleId = "com.example.carparking";
        component<DataManager>(node("DataManager", null));
        component<SoundManager>(node("SoundManager", null));
        component<AnalyticsManager>(node("AnalyticsManager", null));
        component<StoreManager>(node("StoreManager", null));
        component<MobileManager>(node("MobileManager", null));
        WebManager web = component<WebManager>(node("WebManager", null));
        // The Web game type chooses the web cobrand; any other type gets the simple one.
        web.cobrand = gameType == GameManager.GameType.Web ? WebManager.Cobrands.y8 : WebManager.Cobrands.simple;
        web.gameName = "car_parking";
        web.moreGamesUrl = "http://games.example/more";
        web.thumb1Url = "http://games.example/thumb1";
        web.thumb2Url = "http://games.example/thumb2";
        GameObject transitions = node("TransitionManager", null);
        // The template is built under a Prefabs child that is created inactive, so the transition
        // it holds stays out of sight.
        component<TransitionManager>(transitions).transitionPrefab = transitionPrefab(node("Prefabs", transitions, false));
        component<UnityAdsManager>(node("UnityAdsManager", null));
        CursorScript cursor = component<CursorScript>(node("CursorScript", null));
        cursor.PointerCursor = new Texture2D(32, 32) { name = "pointer" };
        cursor.HoverCursor = new Texture2D(32, 32) { name = "hover" };
        GameObject audio = node("AudioController", null);
        audio.AddComponent<AudioController>();
        // The audio object is marked here to outlive scene loads.
        UnityEngine.Object.DontDestroyOnLoad(audio);
        component<AdMobCustomManager>(node("AdMobCustomManager", null));
        component<RevMobCustomManager>(node("RevMobCustomManager", null));
        component<CustomNotificationManager>(node("CustomNotificationManager", null));
    }

    // The loading transition between scenes: it is copied by TransitionManager for each load.
    static GameObject transitionPrefab(GameObject parent)
    {
        GameObject prefab = node("Transition", parent);
        Transition transition = component<Transition>(prefab);
        transition.backGameObject = sprite(prefab, "Back", "black");
        tween(transition.backGameObject, 0, 1, 0.5f);
        transition.titleGameObject = label(prefab, "Title", "car parking");
        tween(transition.titleGameObject, 0, 1, 0.3f);
        transition.loadGameObject = label(prefab, "Load", "loading ");
        tween(transition.loadGameObject, 0, 1, 0.3f);
        transition.loadLabel = transition.loadGameObject.GetComponent<UILabel>();
        return prefab;
    }

    /// <summary>
    /// The UI is built first and the world last, because the two camera buttons need the
    /// CameraManager that gameWorld returns.
    /// </summary>
    static void gameScene()
    {
        GameObject root = uiRoot("UI Root");
        root.AddComponent<AudioListener>();
        // Finds the camera child that uiRoot created under the name "Camera".
        GameObject uiCamera = root.transform.Find("Camera").gameObject;
        UserInterface ui = component<UserInterface>(root);
        TweenList tweenList = component<TweenList>(root);

        // The game and garage worlds start inactive, so only the menu world shows at first.
        GameObject world = node("Game Container", null, false);
        GameObject garageWorld = node("Garage World", null, false);
        GameObject menuWorld = node("Menu World", null);
        GameObject orbit = node("Orbit", menuWorld);
        GameObject menuCamera = node("Camera", orbit);
        menuCamera.AddComponent<Camera>();
        // The menu camera sits 5 up and 15 back from Orbit, which RotateCamera turns; camYLimit
        // holds 2 and 10.
        menuCamera.transform.localPosition = new Vector3(0, 5, -15);
        RotateCamera rotateCamera = component<RotateCamera>(orbit);
        rotateCamera.cam = menuCamera.transform;
        rotateCamera.camYLimit = new Vector2(2, 10);

        // Panels reached from every screen.
        GameObject store = panel(root, "Store");
        store.AddComponent<StorePanel>();
        GameObject scroll = node("Packs", store);
        // A column of packs taller than the clipped view, so the arrows scroll it between its ends.
        scroll.AddComponent<UIPanel>().clipRegion = new Rect(-150, -170, 300, 220);
        scroll.AddComponent<UIScrollView>();
        ScrollControl scrollControl = component<ScrollControl>(scroll);
        int[] packValues = { 10, 50, 100 };
        for (int i = 0; i < packValues.Length; i++)
        {
            // Each pack buys with its index and value, so pack 1 calls buyDiamondPack(1, 50) and
            // shows "50 diamonds" and "$2".
            GameObject pack = button(scroll, "Pack" + i, "pack", call(StoreManager.Instance, "buyDiamondPack", i, packValues[i]));
            // Packs sit at y 0, -120 and -240, a spread of 240 against the clip height of 220,
            // which runs from y -170 to 50.
            pack.transform.localPosition = new Vector3(0, -120 * i, 0);
            ItemButtonStore item = component<ItemButtonStore>(pack);
            item.currencyLabel = label(pack, "Diamonds", packValues[i] + " diamonds").GetComponent<UILabel>();
            item.localPriceLabel = label(pack, "Price", "$" + (i + 1)).GetComponent<UILabel>();
            PackButton packButton = component<PackButton>(pack);
            // The skins, sprites and prefix arrays run in parallel: index 0 is the small look and
            // index 1 the big one.
            packButton.skins = new[] { sprite(pack, "Small", "pack_small"), sprite(pack, "Big", "pack_big") };
            packButton.sprites = new[] { packButton.skins[0].GetComponent<UISprite>(), packButton.skins[1].GetComponent<UISprite>() };
            packButton.prefix = new[] { "pack_small_", "pack_big_" };
            StateButton state = component<StateButton>(pack);
            state.activeObject = sprite(pack, "On", "pack_on");
            state.inactiveObject = sprite(pack, "Off", "pack_off");
            // The state button's label sprite is the small-skin sprite that PackButton holds at
            // index 0.
            state.labelSprite = packButton.sprites[0];
            state.prefix = "pack_";
            state.stars = sprite(pack, "Stars", "stars0").GetComponent<UISprite>();
            state.prefixStars = "stars";
        }
        button(store, "Up", "arrow_up", call(scrollControl, "scrollUp"));
        button(store, "Down", "arrow_down", call(scrollControl, "scrollDown"));
        button(store, "Back", "back", call(ui, "backToPanel"));
        GameObject failed = panel(root, "PurchaseFailed");
        component<PurchaseFailed>(failed);
        label(failed, "Message", "purchase failed");
        // Cancel goes back to the store and keeps the popup for the next failure.
        button(failed, "Cancel", "cancel", call(ui, "backToPanel"));
        // The in-scene transition starts inactive; its back fades over 0.4 and its title over 0.3.
        GameObject transition = node("Transition", root, false);
        TransitionAnim transitionAnim = component<TransitionAnim>(transition);
        transitionAnim.backGameObject = sprite(transition, "Back", "black");
        tween(transitionAnim.backGameObject, 0, 1, 0.4f);
        transitionAnim.titleGameObject = label(transition, "Title", "car parking");
        tween(transitionAnim.titleGameObject, 0, 1, 0.3f);

        // The title screen: menu and level select.
        GameObject title = node("Titlescreen", root);
        // panel creates objects inactive, so the menu stays hidden until a script enables it.
        GameObject menu = panel(title, "Menu");
        component<Titlescreen>(title).menuPanel = menu;
        GameObject background = sprite(menu, "Background", "background");
        ScaleStretch stretch = component<ScaleStretch>(background);
        // A size of 1280 by 720 matches the UI root's active height of 720.
        stretch.panelRect = new Vector2(1280, 720);
        label(menu, "Title", "car parking");
        GameObject levelSelect = panel(title, "LevelSelect");
        GameObject play = button(menu, "Play", "play");
        component<ClickToPanel>(play).panel = levelSelect;
        GameObject cobrand = sprite(menu, "Cobrand", "logo");
        cobrand.AddComponent<UIButton>();
        cobrand.AddComponent<CobrandButton>();
        // hideOnWeb is set to false on this button, the title more-games button and the cover.
        // Where it is left unset, as on the platform more-games, remove-ads and restore buttons,
        // the component's own default holds.
        component<ButtonHidePlatform>(cobrand).hideOnWeb = false;
        GameObject moreGamesMobile = button(menu, "MoreGamesPlatform", "more_games");
        moreGamesMobile.AddComponent<MoreGamesButtonPlatform>();
        moreGamesMobile.AddComponent<ButtonHidePlatform>();
        moreGames(menu, "MoreGames", MoreGamesButton.mZones.titleScreen, 0).AddComponent<ButtonHidePlatform>().hideOnWeb = false;
        GameObject removeAds = button(menu, "RemoveAds", "remove_ads");
        removeAds.AddComponent<SkipAdsButton>();
        removeAds.AddComponent<ButtonHidePlatform>();
        // Remove ads opens the store panel, and ButtonLabel gets the button's own sprite.
        component<ClickToPanel>(removeAds).panel = store;
        component<ButtonLabel>(removeAds).sprite = removeAds.GetComponent<UISprite>();
        GameObject drag = widget(menu, "Drag");
        // An empty widget serves as the drag area that turns the orbit camera.
        component<RotateCameraButton>(drag).cam = rotateCamera;
        GameObject cover = sprite(title, "Cover", "cover");
        cover.AddComponent<hideTitleScreen>();
        cover.AddComponent<ButtonHidePlatform>().hideOnWeb = false;
        component<showTitleScreen>(button(menu, "ShowCover", "info")).titleScreen = cover;

        // The level button template sits under an inactive Prefabs object. DynamicTable gets it as
        // element and makes levelsPerPack entries, refreshing on awake.
        GameObject levelButton = node("LevelButton", node("Prefabs", title, false));
        levelButton.AddComponent<UISprite>().spriteName = "level";
        LevelButton levelButtonScript = component<LevelButton>(levelButton);
        levelButtonScript.activeObject = sprite(levelButton, "Open", "level_open");
        levelButtonScript.inactiveObject = sprite(levelButton, "Locked", "level_locked");
        levelButtonScript.label = label(levelButton, "Number", "1").GetComponent<UILabel>();
        levelButtonScript.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            levelButtonScript.stars[i] = sprite(levelButton, "Star" + i, "star");
            // All three stars start switched off.
            levelButtonScript.stars[i].SetActive(false);
        }
        GameObject table = node("Levels", levelSelect);
        CustomTable customTable = component<CustomTable>(table);
        customTable.columns = 4;
        // The table lays out 4 columns in an area widget of 800 by 450.
        customTable.uiWidget = widget(levelSelect, "Area").GetComponent<UIWidget>();
        customTable.uiWidget.width = 800;
        customTable.uiWidget.height = 450;
        DynamicTable dynamicTable = component<DynamicTable>(table);
        dynamicTable.element = levelButton;
        dynamicTable.number = DataManager.levelsPerPack;
        dynamicTable.refreshOnAwake = true;
        LevelSelect levelSelectScript = component<LevelSelect>(table);
        levelSelectScript.levels = dynamicTable;
        levelSelectScript.levelsTween = table;
        tween(table, 0, 1, fadeTime);
        // The click delegate is added on the template, with the template's own LevelButton as its
        // argument.
        levelButton.AddComponent<UIButton>().onClick.Add(call(levelSelectScript, "clickLevel", levelButtonScript));
        button(levelSelect, "Prev", "arrow_left", call(levelSelectScript, "clickPrevPanel"));
        button(levelSelect, "Next", "arrow_right", call(levelSelectScript, "clickNextPanel"));
        button(levelSelect, "Back", "back", call(ui, "backToPanel"));
        button(levelSelect, "Home", "home", call(ui, "backToStart"));
        moreGames(levelSelect, "MoreGames", MoreGamesButton.mZones.levelSelect, 0);

        // The garage: the cars, their prices, buy and play.
        GameObject garageScreen = node("Garage", root, false);
        Garage garage = component<Garage>(garageScreen);
        garage.menuPanel = panel(garageScreen, "Menu");
        component<PlayMusicOnEnable>(garage.menuPanel).audioID = "GarageMusic";
        garage.garageObject = garageWorld;
        garage.leftButton = button(garage.menuPanel, "Left", "arrow_left", call(garage, "clickLeft"));
        garage.rightButton = button(garage.menuPanel, "Right", "arrow_right", call(garage, "clickRight"));
        garage.buyButton = button(garage.menuPanel, "Buy", "buy", call(garage, "clickBuy"));
        garage.buyLabel = label(garage.buyButton, "Label", "buy").GetComponent<UILabel>();
        garage.playButton = button(garage.menuPanel, "Play", "play", call(garage, "clickNext"));
        component<NavigateToScreen>(button(garage.menuPanel, "Back", "back")).sceneName = ScreenName.Titlescreen;
        moreGames(garage.menuPanel, "MoreGames", MoreGamesButton.mZones.garage, 0);
        GameObject stand = node("Stand", garageWorld);
        CarSkinContainer showroom = component<CarSkinContainer>(stand);
        // Ten skins are built on the stand, and carsArray holds the same objects at the same
        // indices.
        showroom.cars = new CarSkinElement[10];
        garage.carsArray = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            showroom.cars[i] = carSkin(stand, i);
            garage.carsArray[i] = showroom.cars[i].gameObject;
        }
        // The Turn widget drives the stand that holds every skin.
        component<RotateCarButton>(widget(garage.menuPanel, "Turn")).carTransform = stand.transform;
        GameObject picker = node("Picker", garageWorld);
        NextCar nextCar = component<NextCar>(picker);
        nextCar.cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            nextCar.cars[i] = renderer(picker, "Car" + i);

        // The game screen and its panels.
        GameObject gameScreen = node("Game", root, false);
        GameHud hud = component<GameHud>(gameScreen);
        hud.gameContainer = world;
        hud.levelSelect = levelSelect;
        hud.hudPanel = panel(gameScreen, "Hud");
        hud.timeLabel = label(hud.hudPanel, "Time", "00:00:00").GetComponent<UILabel>();
        hud.starsObjects = new GameObject[3];
        hud.heartObjects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            hud.starsObjects[i] = sprite(hud.hudPanel, "Star" + i, "star");
            // Stars fade in from 0 to 1 and hearts fade out from 1 to 0, all over fadeTime.
            tween(hud.starsObjects[i], 0, 1, fadeTime);
            hud.heartObjects[i] = sprite(hud.hudPanel, "Heart" + i, "heart");
            tween(hud.heartObjects[i], 1, 0, fadeTime);
        }
        // TweenList names two groups, "stars" and "hearts", each holding the three objects built
        // above.
        tweenList.localTweens = new[] { new TweenList.CustomNguiTween { name = "stars", tweens = hud.starsObjects }, new TweenList.CustomNguiTween { name = "hearts", tweens = hud.heartObjects } };
        button(hud.hudPanel, "Start", "start", call(hud, "startGame"));
        GameObject pause = panel(gameScreen, "Pause");
        component<ClickToPanel>(button(hud.hudPanel, "Pause", "pause")).panel = pause;
        // An empty label that FpsCounter fills.
        label(hud.hudPanel, "Fps", "").AddComponent<FpsCounter>();
        GameObject radar = node("Radar", hud.hudPanel);
        component<RadarArrowGroup>(radar).arrowGameObject = sprite(radar, "Arrow", "arrow");
        GameObject minimap = widget(hud.hudPanel, "Minimap");
        minimap.GetComponent<UIWidget>().width = 200;
        minimap.GetComponent<UIWidget>().height = 200;
        MinimapPanel map = component<MinimapPanel>(minimap);
        map.mapSprite = sprite(minimap, "Map", "map").transform;
        map.borderSprite = sprite(minimap, "Border", "map_border").transform;
        map.forwardPanel = node("Forward", minimap).transform;
        map.icons = new[] { sprite(minimap, "ParkIcon", "icon_park").transform, sprite(minimap, "CheckIcon", "icon_check").transform };
        // The police icon template sits under an inactive Prefabs object inside the minimap.
        map.policeIconPrefab = sprite(node("Prefabs", minimap, false), "PoliceIcon", "icon_police");
        map.ratioPan = 1;
        component<PanButtonCamera>(widget(hud.hudPanel, "CameraDrag"));
        controls(hud.hudPanel);

        hud.tutorialPanel = panel(gameScreen, "Tutorial");
        TutorialPanel tutorial = component<TutorialPanel>(hud.tutorialPanel);
        label(hud.tutorialPanel, "Text", "drive to the checkpoint, then park in the marked place");
        tutorial.moreGamesObject = moreGames(hud.tutorialPanel, "MoreGames", MoreGamesButton.mZones.tutorial, 0);
        tutorial.moreGamesObject2 = moreGames(hud.tutorialPanel, "MoreGames2", MoreGamesButton.mZones.tutorial, 1);
        // Exit carries two delegates, added in this order: the tutorial's clickExit, then
        // backToPanel.
        button(hud.tutorialPanel, "Exit", "close", call(tutorial, "clickExit"), call(ui, "backToPanel"));

        pause.AddComponent<PausePanel>();
        button(pause, "Resume", "play", call(ui, "backToPanel"));
        button(pause, "Restart", "restart", call(hud, "restartClick"));
        button(pause, "Levels", "levels", call(hud, "levelClick"));
        button(pause, "Menu", "home", call(hud, "menuClick"));
        moreGames(pause, "MoreGames", MoreGamesButton.mZones.pause, 0);
        GameObject settingsPanel = panel(gameScreen, "Settings");
        component<ClickToPanel>(button(pause, "Settings", "settings")).panel = settingsPanel;
        settings(settingsPanel, ui);

        hud.hitContinuePanel = panel(gameScreen, "HitContinue");
        HitContinuePanel hitContinue = component<HitContinuePanel>(hud.hitContinuePanel);
        hitContinue.titleLabel = label(hud.hitContinuePanel, "Title", "").GetComponent<UILabel>();
        GameObject buttons = node("Buttons", hud.hitContinuePanel);
        // Three columns hold the three buttons below, and updateAfterWidget is off.
        hitContinue.buttonsTable = component<CustomTable>(buttons);
        hitContinue.buttonsTable.columns = 3;
        hitContinue.buttonsTable.updateAfterWidget = false;
        hitContinue.buttonsTable.uiWidget = widget(hud.hitContinuePanel, "Area").GetComponent<UIWidget>();
        button(buttons, "Continue", "continue_diamond", call(hud, "clickContinueFor1"));
        // Of the three buttons, only the free continue is kept on the panel, as adsButton.
        hitContinue.adsButton = button(buttons, "Free", "continue_ad", call(hud, "clickContinueForFree"));
        button(buttons, "Abandon", "abandon", call(hud, "clickAbandonLevel"));

        hud.failPanel = panel(gameScreen, "Fail");
        label(hud.failPanel, "Title", "level failed");
        button(hud.failPanel, "Restart", "restart", call(hud, "restartClick"));
        button(hud.failPanel, "Levels", "levels", call(hud, "levelClick"));
        button(hud.failPanel, "Menu", "home", call(hud, "menuClick"));
        hud.completePanel = panel(gameScreen, "Complete");
        label(hud.completePanel, "Title", "level complete");
        SetAlpha glow = component<SetAlpha>(sprite(hud.completePanel, "Glow", "glow"));
        // The glow sets its alpha on enable and carries a fade from 0 to 1 over 1.
        glow.onEnable = true;
        tween(glow.gameObject, 0, 1, 1f);
        button(hud.completePanel, "Continue", "next", call(hud, "clickContinueFromWin"));
        button(hud.completePanel, "Restart", "restart", call(hud, "restartClick"));
        button(hud.completePanel, "Menu", "home", call(hud, "menuClick"));
        moreGames(hud.completePanel, "MoreGames", MoreGamesButton.mZones.endScreen, 0);

        GameObject bar = widget(gameScreen, "ParkingBar");
        tween(bar, 0, 1, fadeTime);
        hud.parkingBar = component<ParkingBar>(bar);
        hud.parkingBar.progressBar = component<UIProgressBar>(sprite(bar, "Progress", "bar"));
        hud.parkingBar.countDownObject = widget(bar, "CountDown");
        // The bar and its countdown both fade in over fadeTime, and the timer label starts empty.
        tween(hud.parkingBar.countDownObject, 0, 1, fadeTime);
        hud.parkingBar.timerLabel = label(hud.parkingBar.countDownObject, "Timer", "").GetComponent<UILabel>();

        ui.storePanel = store;
        ui.failedTransaction = failed;
        ui.transition = transitionAnim;
        ui.defaultScreen = ScreenName.Titlescreen;
        // The three screens go in the order title, garage, game, with the title screen as the
        // default.
        ui.screenObjects = new[] { title, garageScreen, gameScreen };

        // The camera buttons switch CameraManager's type through its property setter.
        CameraManager cameras = gameWorld(world);
        button(hud.hudPanel, "FreeCamera", "camera_free", call(cameras, "set_type", CameraManager.GameCameraType.free));
        button(hud.hudPanel, "LockCamera", "camera_lock", call(cameras, "set_type", CameraManager.GameCameraType.locked));
    }

    static void settings(GameObject panel, UserInterface ui)
    {
        Settings settings = component<Settings>(panel);
        // Music and sound both use group 0, and each calls its own update method.
        settings.musicToggle = toggle(panel, "Music", 0, call(settings, "updateMusic"));
        settings.soundToggle = toggle(panel, "Sound", 0, call(settings, "updateSound"));
        string[] controls = { "Wheel", "Arrows", "Tilt" };
        settings.controlToggles = new UIToggle[controls.Length];
        for (int i = 0; i < controls.Length; i++)
        {
            // Control toggles use group 1 and position toggles group 2. Each is built with no
            // handler, then given one that passes that same toggle to the update method, so the
            // method receives the toggle that changed.
            settings.controlToggles[i] = toggle(panel, controls[i], 1, null);
            settings.controlToggles[i].onChange.Add(call(settings, "updateControlToggles", settings.controlToggles[i]));
        }
        string[] positions = { "Left", "Right" };
        settings.positionToggles = new UIToggle[positions.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            settings.positionToggles[i] = toggle(panel, positions[i], 2, null);
            settings.positionToggles[i].onChange.Add(call(settings, "updatePositionToggles", settings.positionToggles[i]));
        }
        settings.sensitivityControl = component<UISlider>(sprite(panel, "Sensitivity", "slider"));
        settings.sensitivityControl.onChange.Add(call(settings, "updateSensitivity"));
        GameObject knob = widget(panel, "Knob");
        UICustomKnob customKnob = component<UICustomKnob>(knob);
        customKnob.knobSprite = sprite(knob, "Dial", "knob").GetComponent<UISprite>();
        customKnob.circularBar = sprite(knob, "Fill", "knob_fill").GetComponent<UISprite>();
        button(panel, "Reset", "reset", call(settings, "resetProgress"));
        // Restore carries ButtonHidePlatform with its default hideOnWeb.
        button(panel, "Restore", "restore", call(settings, "resetTransactions")).AddComponent<ButtonHidePlatform>();
        button(panel, "Back", "back", call(ui, "backToPanel"));
    }

    // The driving controls of GameController: a steering set (wheel and arrows) and a tilt set on each side,
    // the pedals and the gear stick.
    static void controls(GameObject hudPanel)
    {
        GameObject root = node("Controls", hudPanel);
        GameController controller = component<GameController>(root);
        controller.leftControls = new GameObject[2];
        controller.rightControls = new GameObject[2];
        controller.wheelGameObjects = new GameObject[2];
        controller.arrowGameObjects = new GameObject[2];
        controller.wheelControllers = new SteeringWheelScript[2];
        controller.leftSteerButtons = new IsPressedButton[2];
        controller.rightSteerButtons = new IsPressedButton[2];
        string[] sides = { "Left", "Right" };
        // Pass 0 builds the left side and pass 1 the right. sideControls is the controller's own
        // left or right array, so the writes land in it: index 0 is the steer set and index 1 the
        // tilt set.
        for (int i = 0; i < 2; i++)
        {
            GameObject side = node(sides[i], root);
            GameObject steer = node("Steer", side);
            GameObject tilt = node("Tilt", side);
            // The tilt bar is only a child of the tilt set; the controller does not hold it.
            sprite(tilt, "Bar", "tilt_bar");
            GameObject[] sideControls = i == 0 ? controller.leftControls : controller.rightControls;
            sideControls[0] = steer;
            sideControls[1] = tilt;
            // The wheel, its script, the arrows and the arrow buttons are all indexed by side,
            // matching the loop.
            controller.wheelGameObjects[i] = sprite(steer, "Wheel", "wheel");
            controller.wheelControllers[i] = component<SteeringWheelScript>(controller.wheelGameObjects[i]);
            controller.arrowGameObjects[i] = node("Arrows", steer);
            controller.leftSteerButtons[i] = component<IsPressedButton>(sprite(controller.arrowGameObjects[i], "SteerLeft", "arrow_left"));
            controller.rightSteerButtons[i] = component<IsPressedButton>(sprite(controller.arrowGameObjects[i], "SteerRight", "arrow_right"));
        }
        GameObject pedals = node("Pedals", root);
        // One throttle button and one brake button, each in a single-element array.
        controller.throttleButtons = new[] { component<IsPressedButton>(sprite(pedals, "Throttle", "throttle")) };
        controller.brakeButtons = new[] { component<IsPressedButton>(sprite(pedals, "Brake", "brake")) };
        GameObject stick = sprite(pedals, "GearStick", "gear");
        // ShiftStick gets an Animator added on the same stick.
        component<ShiftStick>(stick).animatorObject = component<Animator>(stick);
        GameObject shift = sprite(pedals, "Shift", "shift_00");
        // The atlas lists "shift_00" to "shift_03", matching the first sprite name and namePrefix;
        // the animation plays once with a delay of 0.05.
        shift.GetComponent<UISprite>().atlas = atlas(shift, "shift_", 4);
        CustomSpriteAnimation shiftAnimation = component<CustomSpriteAnimation>(shift);
        shiftAnimation.loop = false;
        shiftAnimation.delay = 0.05f;
        shiftAnimation.namePrefix = "shift_";
        shift.AddComponent<ShiftStickButton>();
    }

    // The 3D world of the game screen: the map, the 12 levels, the player's car and the cameras.
    static CameraManager gameWorld(GameObject world)
    {
        // LevelContainer on the world gets the single map as mapObjects and, below, every level.
        LevelContainer container = component<LevelContainer>(world);
        GameObject map = node("Map", world);
        container.mapObjects = new[] { map };
        AmbientLight ambient = component<AmbientLight>(map);
        // The ambient light script gets a sky material, and the lightmap script two named 64 by 64
        // textures.
        ambient.skyMat = material("sky");
        LightmapEnable lightmaps = component<LightmapEnable>(map);
        lightmaps.lightmapFar = new Texture2D(64, 64) { name = "lightmap_far" };
        lightmaps.lightmapNear = new Texture2D(64, 64) { name = "lightmap_near" };
        map.AddComponent<ColliderActivator>();
        // Of the static pieces, only the ground gets a collider.
        renderer(map, "Ground").AddComponent<Collider>();
        GameObject track = renderer(map, "Track");
        GameObject windmill = renderer(map, "Windmill");
        windmill.AddComponent<ContRotation>();
        GameObject tree = renderer(map, "Tree");
        tree.AddComponent<MeshFilter>();
        // RandomMesh chooses from two empty meshes, and RandomTexture from two named materials.
        component<RandomMesh>(tree).meshes = new[] { new Mesh(), new Mesh() };
        component<RandomTexture>(renderer(map, "Building")).materials = new[] { material("brick"), material("concrete") };
        GameObject cone = renderer(map, "Cone");
        // The cone and package are loose physics objects with a Rigidbody and a Collider: the cone
        // at (5, 0, 10) with ObjectResetPos, the package at (-5, 0, 15) with FrailPackage.
        cone.transform.position = new Vector3(5, 0, 10);
        cone.AddComponent<Rigidbody>();
        cone.AddComponent<Collider>();
        cone.AddComponent<ObjectResetPos>();
        GameObject package = renderer(map, "Package");
        package.transform.position = new Vector3(-5, 0, 15);
        package.AddComponent<Rigidbody>();
        package.AddComponent<Collider>();
        package.AddComponent<FrailPackage>();
        for (int i = 0; i < 2; i++)
        {
            GameObject streetLight = node("StreetLight" + i, map);
            // Two street lights stand at height 5 and x 10, at z 0 and 100, each with a flare and
            // DimFlares.
            streetLight.transform.position = new Vector3(10, 5, 100 * i);
            streetLight.AddComponent<LensFlare>();
            streetLight.AddComponent<DimFlares>();
        }
        GameObject police = node("Police", map);
        police.AddComponent<PoliceCarContainer>();
        GameObject policeCar = renderer(police, "PoliceCar");
        policeCar.transform.position = new Vector3(20, 0, 20);
        policeCar.AddComponent<PoliceCar>();
        policeCar.AddComponent<TrafficCarCollider>();
        PoliceLights lights = component<PoliceLights>(node("Lights", policeCar));
        lights.LightCurve = AnimationCurve.Linear(0, 0, 1, 1);
        // Both curves go linearly from 0 to 1 over one unit. PingPong runs this one back and
        // forth, 0 to 1 to 0, while Loop restarts the circle's curve at 0 each unit.
        lights.LightCurve.postWrapMode = WrapMode.PingPong;
        lights.redFlare = node("Red", lights.gameObject).AddComponent<LensFlare>();
        lights.blueFlare = node("Blue", lights.gameObject).AddComponent<LensFlare>();
        PoliceCircle circle = component<PoliceCircle>(renderer(policeCar, "Circle"));
        circle.animCurve = AnimationCurve.Linear(0, 0, 1, 1);
        circle.animCurve.postWrapMode = WrapMode.Loop;
        GameObject hidden = renderer(map, "Roadworks");
        // The roadworks renderer is the only entry handed to SetDisabledChildren.
        component<SetDisabledChildren>(map).childrenGameObjects = new[] { hidden };

        GameObject car = node("PlayerCar", world);
        Rigidbody body = car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        component<Axles>(car).otherAxles = new[] { new Axle() };
        car.AddComponent<CarDynamics>();
        car.AddComponent<CarCollider>();
        car.AddComponent<CarSelfRighting>();
        PlayerCar playerCar = component<PlayerCar>(car);
        // The player car gets ten skins of its own, separate from the garage stand's.
        playerCar.cars = new CarSkinElement[10];
        for (int i = 0; i < 10; i++)
            playerCar.cars[i] = carSkin(car, i);
        // TrackRotation on the track gets the car's Rigidbody.
        component<TrackRotation>(track).playerCar = body;

        GameObject levels = node("Levels", world);
        // One LevelClass per level, sized by DataManager.totalLevels and stored in index order.
        container.levelArray = new LevelClass[DataManager.totalLevels];
        for (int i = 0; i < DataManager.totalLevels; i++)
        {
            // Names use two digits: Level00, Level07.
            GameObject levelObject = node("Level" + i.ToString("00"), levels);
            levelObject.AddComponent<ActiveChildren>();
            LevelClass level = component<LevelClass>(levelObject);
            level.mapObject = map;
            // The three times grow by 5 per level: level 0 gets 30, 60, 90 and level 4 gets 50,
            // 80, 110.
            level.timeLevel = new float[] { 30 + 5 * i, 60 + 5 * i, 90 + 5 * i };
            level.startPoint = node("Start", levelObject);
            level.startPoint.transform.position = new Vector3(0, 0, 0);
            // Each level has a checkpoint at (0, 0, 30) with yaw 0 and a parking place at (10 + i,
            // 0, 40) turned 90 degrees, so level 3 parks at x 13.
            level.parkingSpotArray = new[] { spot(levelObject, "CheckPoint", ParkingSpot.ParkingSpotType.CheckPoint, new Vector3(0, 0, 30), 0),
                spot(levelObject, "ParkingPlace", ParkingSpot.ParkingSpotType.ParkingPlace, new Vector3(10 + i, 0, 40), 90) };
            container.levelArray[i] = level;
        }

        GameObject cameras = node("Cameras", world);
        // Three cameras are tagged MainCamera. The lock camera under the AutoCam rig starts as
        // currentCamera, and it is the only one active at first; the free camera under
        // TouchLookCam and the animation camera are created inactive.
        CameraManager manager = component<CameraManager>(cameras);
        GameObject rig = node("AutoCam", cameras);
        manager.autoCam = component<AutoCam>(rig);
        manager.autoCam.target = car.transform;
        GameObject lockCamera = node("LockCamera", rig);
        // The lock and free cameras both sit 8 up and 14 back from their rigs, which both target
        // the player car.
        lockCamera.transform.localPosition = new Vector3(0, 8, -14);
        lockCamera.tag = "MainCamera";
        manager.currentCamera = component<Camera>(lockCamera);
        manager.lockCamera = lockCamera.transform;
        component<LayerCulling>(lockCamera).layer1Distance = 200;
        GameObject lookRig = node("TouchLookCam", cameras);
        manager.touchLookCam = component<TouchLookCam>(lookRig);
        manager.touchLookCam.target = car.transform;
        GameObject freeCamera = node("FreeCamera", lookRig, false);
        freeCamera.transform.localPosition = new Vector3(0, 8, -14);
        freeCamera.AddComponent<Camera>();
        freeCamera.tag = "MainCamera";
        manager.freeCamera = freeCamera.transform;
        GameObject animCamera = node("AnimCamera", cameras, false);
        animCamera.AddComponent<Camera>();
        animCamera.tag = "MainCamera";
        manager.animCamera = animCamera.transform;
        return manager;
    }

    static ParkingSpot spot(GameObject level, string name, ParkingSpot.ParkingSpotType type, Vector3 position, float yaw)
    {
        // Places and turns the spot in world space, adds focus and disabled renderers, and gives
        // it a disabled alpha fade from 0 to 1 over fadeTime.
        GameObject spotObject = node(name, level);
        spotObject.transform.position = position;
        spotObject.transform.eulerAngles = new Vector3(0, yaw, 0);
        ParkingSpot spot = component<ParkingSpot>(spotObject);
        spot.type = type;
        spot.focusGameObject = renderer(spotObject, "Focus");
        spot.disabledGameObject = renderer(spotObject, "Disabled");
        spotObject.AddComponent<AlphaCollector>();
        TweenAlphaCollector fade = component<TweenAlphaCollector>(spotObject);
        fade.from = 0;
        fade.to = 1;
        fade.duration = fadeTime;
        fade.enabled = false;
        return spot;
    }

    // A car body with its four wheels (six for the last, a truck), lights, centre of mass and shadow.
    static CarSkinElement carSkin(GameObject parent, int index)
    {
        GameObject skin = node("Car" + index, parent);
        GameObject wheels = node("Wheels", skin);
        List<string> names = new List<string> { "WheelFL", "WheelFR", "WheelBL", "WheelBR" };
        // Index 9 adds a middle pair, so it gets six wheels.
        if (index == 9)
            names.AddRange(new[] { "WheelML", "WheelMR" });
        foreach (string name in names)
        {
            GameObject wheel = renderer(wheels, name);
            wheel.AddComponent<WheelCollider>();
            wheel.AddComponent<Wheel>();
        }
        // The spare copies the rotation of the WheelFL found by name among the wheels just built.
        component<CopyRotation>(renderer(wheels, "Spare")).otherWheel = wheels.transform.Find("WheelFL");
        renderer(skin, "BrakeLights").AddComponent<LightsScript>();
        renderer(skin, "ReverseLights");
        node("COG", skin).transform.localPosition = new Vector3(0, 0.3f, 0);
        renderer(skin, "Shadow").AddComponent<CarShadow>();
        GameObject paint = renderer(skin, "Body");
        CarSkinMaterial skinMaterial = component<CarSkinMaterial>(skin);
        // The spot light starts inactive. The body is the only painted object, with three
        // materials to pick from.
        skinMaterial.spotLight = node("SpotLight", skin, false);
        skinMaterial.objects = new[] { new CarSkinMaterial.GameObjectMaterial { gameObject = paint,
            materials = new[] { material("paint_red"), material("paint_blue"), material("paint_night") } } };
        return component<CarSkinElement>(skin);
    }

    // --- building blocks ---

    static GameObject node(string name, GameObject parent, bool active = true)
    {
        // The new object is parented without keeping its world position, so its local values count
        // from the parent. The layer is copied once, at creation, which is why uiRoot sets its
        // layer before making its camera. Inactive objects are switched off after parenting.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        if (!active)
            go.SetActive(false);
        return go;
    }

    static T component<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    static GameObject uiRoot(string name)
    {
        GameObject root = node(name, null);
        root.layer = uiLayer;
        root.AddComponent<UIRoot>().activeHeight = 720;
        GameObject camera = node("Camera", root);
        camera.AddComponent<Camera>().cullingMask = 1 << uiLayer;
        camera.AddComponent<UICamera>();
        // Back from the widgets (depth 0) so that one UI unit there is one pixel on the screen.
        camera.transform.localPosition = new Vector3(0, 0, -360 / Mathf.Tan(30 * Mathf.Deg2Rad));
        return root;
    }

    static GameObject widget(GameObject parent, string name)
    {
        GameObject go = node(name, parent);
        go.AddComponent<UIWidget>();
        return go;
    }

    static GameObject sprite(GameObject parent, string name, string spriteName)
    {
        GameObject go = node(name, parent);
        go.AddComponent<UISprite>().spriteName = spriteName;
        return go;
    }

    static GameObject label(GameObject parent, string name, string text)
    {
        GameObject go = node(name, parent);
        go.AddComponent<UILabel>().text = text;
        return go;
    }

    static GameObject renderer(GameObject parent, string name)
    {
        GameObject go = node(name, parent);
        // Each material is named after its object, so "Ground" gets a material named "Ground".
        go.AddComponent<Renderer>().material = material(name);
        return go;
    }

    // A panel of the panel stack: hidden until shown, faded in forward and out in reverse.
    static GameObject panel(GameObject parent, string name)
    {
        GameObject go = node(name, parent, false);
        go.AddComponent<UIPanel>();
        tween(go, 0, 1, fadeTime);
        return go;
    }

    static TweenAlpha tween(GameObject go, float from, float to, float duration)
    {
        // Left disabled so the fade does not play when added; a script enables it, or the web
        // preloader setup does for its intro.
        TweenAlpha tween = go.AddComponent<TweenAlpha>();
        tween.from = from;
        tween.to = to;
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    static GameObject button(GameObject parent, string name, string spriteName, params EventDelegate[] onClick)
    {
        // The normal sprite is the shown sprite. The given delegates are added in order, and none
        // when omitted; every button also gets ButtonSound.
        GameObject go = sprite(parent, name, spriteName);
        UIButton uiButton = go.AddComponent<UIButton>();
        uiButton.normalSprite = spriteName;
        uiButton.onClick.AddRange(onClick);
        go.AddComponent<ButtonSound>();
        return go;
    }

    static UIToggle toggle(GameObject parent, string name, int group, EventDelegate onChange)
    {
        // A null handler is skipped; the grouped settings toggles pass null and add their own
        // handler afterward.
        GameObject go = sprite(parent, name, "toggle");
        UIToggle uiToggle = go.AddComponent<UIToggle>();
        uiToggle.group = group;
        if (onChange != null)
            uiToggle.onChange.Add(onChange);
        go.AddComponent<ButtonSound>();
        return uiToggle;
    }

    static GameObject moreGames(GameObject parent, string name, MoreGamesButton.mZones zone, int index)
    {
        GameObject go = button(parent, name, "more_games");
        MoreGamesButton more = go.AddComponent<MoreGamesButton>();
        more.zone = zone;
        more.index = index;
        return go;
    }

    static UIAtlas atlas(GameObject parent, string prefix, int frames)
    {
        // Sprite names are the prefix plus a two-digit index, so 10 frames give "intro_00" to
        // "intro_09", and 0 frames leave the list empty.
        UIAtlas atlas = component<UIAtlas>(node("Atlas", parent));
        for (int i = 0; i < frames; i++)
            atlas.spriteList.Add(new UISpriteData { name = prefix + i.ToString("00") });
        return atlas;
    }

    static Material material(string name)
    {
        Material material = new Material(Shader.Find("Diffuse"));
        material.name = name;
        return material;
    }

    static EventDelegate call(MonoBehaviour target, string method, params object[] args)
    {
        // The args are stored with the delegate, such as a pack's index and value or a toggle
        // itself.
        return new EventDelegate(target, method, args);
    }
}
