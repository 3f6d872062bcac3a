/*
 * Drives the example program end to end and checks its printed text for saving, sound, analytics,
 * the web build, cameras, HUD aids, ads, car and map looks, UI helpers and the car picker. Each
 * test joins Play's preset command paths (toTitle, toGarage, toGame, pauseToSettings) with its own
 * commands through with. It runs the script in a fresh process with a new prefs file, unless it
 * passes one on purpose. It then searches the output: of yields the show blocks in script order,
 * and after cuts the text from the last matching command. Several tests index show blocks by
 * position, so adding or removing a show shifts every later index.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Play;

// Jobs 10-13: saving, sound, analytics, the web build.
public class ServiceJobTests
{
    [Fact]
    public void savedProgressComesBackButNotOnAnotherDeviceNorAfterAnEdit()
    {
        // Two separate save files: prefs is written by the first run, and edited gets a tampered
        // copy of it.
        string prefs = Play.newPrefs(), edited = Play.newPrefs();
        // Toggles Music and then Sound in the settings on device "phone", so the saved file holds
        // both at 0.
        Play.runWith("", prefs, "phone", with(Play.toGame, pauseToSettings, "click " + game + "Settings/Music", "pause", "click " + game + "Settings/Sound"));
        // Rewrites every dot followed by hex digits and a closing quote into ".00\"", so the copy
        // keeps its layout but no longer matches what the game wrote.
        File.WriteAllText(edited, Regex.Replace(File.ReadAllText(prefs), "\\.[0-9A-F]+\"", ".00\""));
        // Same file and same device: both categories come back at volume 0.
        Assert.Contains("Music 0\nAudio: SetCategoryVolume Sound 0\n", Play.runWith("", prefs, "phone", "wait 1"));
        // Same file under another DEVICE_ID: the saved settings are not used, and music is back at
        // 1.
        Assert.Contains("Music 1\n", Play.runWith("", prefs, "tablet", "wait 1"));
        // The regex lets any number of lines sit between the alteration message and the default
        // music volume of 1.
        Assert.Matches("Alteration Detected !!\n(.*\n)*Audio: SetCategoryVolume Music 1\n", Play.runWith("", edited, "phone", "wait 1"));
    }

    [Fact]
    public void musicStartsButtonsClickTheGarageHasItsMusicAndPauseSilencesUntilRestored()
    {
        // Goes to the garage, then messages /SoundManager to restore, pause and restore again.
        string output = Play.run(with(toGarage, "send /SoundManager restoreMusic", "send /SoundManager pauseAllMusic", "send /SoundManager restoreMusic"));
        // Within toTitle's wait both categories go to 1 and the ambiance music starts.
        Assert.Contains("> wait 6\nAudio: SetCategoryVolume Music 1\nAudio: SetCategoryVolume Sound 1\nAudio: PlayMusic AmbianceMusic1\n", output);
        Assert.Contains("> click " + menu + "Play\nAudio: Play Click\n", output);
        // The first "> wait 3" in the output belongs to toGarage, after the level click, and the
        // garage music starts during it.
        Assert.Contains("> wait 3\nAudio: Play GarageMusic\n", output);
        // Pausing sets both categories to 0, and the next restore sets both back to 1, in that
        // order.
        Assert.Contains("restoreMusic\n> send /SoundManager pauseAllMusic\nAudio: SetCategoryVolume Music 0\nAudio: SetCategoryVolume Sound 0\n" +
            "> send /SoundManager restoreMusic\nAudio: SetCategoryVolume Music 1\nAudio: SetCategoryVolume Sound 1\n", output);
        // Quitting from the garage stops its music while the sound device is still there.
        Assert.Contains("Audio: Stop GarageMusic fade 0.4", Play.after(output, "send /SoundManager restoreMusic"));
        // "Error" must not appear anywhere, including the shutdown after input ends.
        Assert.DoesNotContain("Error", output);
    }

    [Fact]
    public void screensEventsAndPurchasesAreReportedButNotInTestMode()
    {
        // One purchase: step right to the next car, then buy it.
        string[] buy = { "click " + garage + "Right", "click " + garage + "Buy" };
        // toGarage without toTitle, because each caller supplies its own start. Three purchases
        // are separated by extra Right steps, then a diamond pack is clicked in the store.
        string[] lines = with(toGarage.Skip(1).ToArray(), buy, buy[0], buy, buy[0], buy, "wait 1", "click " + store + "Packs/Pack1", "wait 1", "show");
        string output = Play.run(with(Play.toTitle, lines));
        // toTitle is put back in front so the run starts from the preloader.
        Assert.Contains("Analytics: screenview _subscreen_Garage", output);
        // The first bought car is reported as Type1.
        Assert.Contains("Analytics: event BuyNewCar BuyNewCar_Type1 BuyNewCar_Type1 1", output);
        // Pack1 is reported as the 50-diamond purchase.
        Assert.Contains("Analytics: event HitPurchaseHitDiamonds HitPurchaseHitDiamonds50 HitPurchaseHitDiamonds50 1", output);
        // The same clicks, starting straight in GameScene after one second, end on the
        // purchase-failed message and print no analytics at all.
        string test = Play.runWith("GameScene", Play.newPrefs(), null, with("wait 1", lines));
        Assert.Contains("label /UI Root/PurchaseFailed/Message", test);
        Assert.DoesNotContain("Analytics:", test);
    }

    [Fact]
    public void theWebBuildShowsTheCobrandTaggedLinksItsButtonsAndTheFirstLevelTutorial()
    {
        // Web run: a thumbnail is clicked during the web preloader, then the title is reached and
        // shown. Cobrand and MoreGames are clicked, the garage is reached without toTitle (wait 8
        // already reached the title), and the first level is shown.
        string output = Play.runWith("--platform web WebPreloader", Play.newPrefs(), null, with("click /UI Root/Thumbs/Thumb1", "wait 8", "show",
            "click " + menu + "Cobrand", "click " + menu + "MoreGames", toGarage.Skip(1).ToArray(), "click " + garage + "Play", "wait 3", "show"));
        // Regex text of the tracking query, with ? and | escaped. The part after | names the click
        // source, such as thumb1 or titlescreen.
        string tags = "\\?utm_campaign=car_parking&utm_source=localhost&utm_medium=game_referral&utm_content=cobrand\\|";
        Assert.Matches("ExternalEval: window.location='http://games.example/thumb1" + tags + "thumb1';", output);
        // There is one "wait 8", so this is the title screen's show and everything after it.
        string title = Play.after(output, "wait 8");
        Assert.Contains("sprite " + menu + "MoreGames: more_games", title);
        // The web title uses the plain MoreGames button, not the platform one that mobile shows.
        Assert.DoesNotContain("MoreGamesPlatform", title);
        // The cobrand link opens without tracking tags.
        Assert.Contains("ExternalEval: window.location='http://www.portal8.example/';", output);
        Assert.Matches("ExternalEval: window.location='http://games.example/more" + tags + "titlescreen';", output);
        // The last bare show is the first level's HUD, which has the tutorial text but no
        // more-games button.
        Assert.Contains("label " + game + "Tutorial/Text", Play.after(output, "show"));
        Assert.DoesNotContain("Tutorial/MoreGames", Play.after(output, "show"));
    }
}

// Jobs 14-16: cameras, HUD aids, ads.
public class PlayAidJobTests
{
    [Fact]
    public void theChaseCameraSnapsAndFollowsCamerasBlendDragLooksAndTheMenuOrbits()
    {
        // cams prefixes show commands for the world's cameras, and free and lockCamera are paths
        // below it.
        const string cams = "show " + world + "Cameras/", free = "TouchLookCam/FreeCamera", lockCamera = "AutoCam/LockCamera";
        string output = Play.run(with(Play.toTitle, "press " + menu + "Drag", "drag 200 -2000", "wait 0.1", "release " + menu + "Drag",
            "show /Menu World/Orbit/Camera", Play.toGame.Skip(1).ToArray(), "move " + car + " 0 0 30 90", "wait 3",
            cams + "AutoCam", "click " + hud + "Pause", "wait 1", "click " + game + "Pause/Restart", "wait 1.5", cams + "AutoCam", "move " + car + " 20 0 30 90",
            "wait 3", "click " + hud + "FreeCamera", "wait 1.2", cams + free,
            "press " + hud + "CameraDrag", "drag 50 20", "wait 0.1", "release " + hud + "CameraDrag", "wait 1", cams + free,
            "click " + hud + "LockCamera", "wait 0.5", cams + "AnimCamera", "wait 0.7", cams + "AnimCamera", cams + lockCamera,
            "click " + hud + "FreeCamera", "wait 1.2", cams + "AnimCamera", cams + free, "click " + hud + "LockCamera", "wait 1.2", cams + "AnimCamera", cams + lockCamera));
        // s[0] is the menu orbit camera after a drag. s[1] and s[2] are AutoCam before and after
        // Restart. s[3] and s[4] are the free camera before and after its drag. s[5] to s[11]
        // follow the lock, free and lock switches.
        string[] s = of(output);
        // Only the height is pinned, at 10, whatever the drag did to x.
        Assert.Matches(@"Orbit/Camera active=True position=\([-\d.]+, 10\.0, ", s[0]);
        Assert.Contains("AutoCam active=True position=(0.0, 0.0, 30.0) rotation=(0.0, 8", s[1]);
        // Restart puts the chase camera back at the origin with no rotation.
        Assert.Contains("AutoCam active=True position=(0.0, 0.0, 0.0) rotation=(0.0, 0.0, 0.0)", s[2]);
        // The first switch is at once; then each blend ends on the camera switched to, at its place by the car: the
        // free camera behind the car's place, the locked one behind the car as it heads.
        Assert.Contains("FreeCamera active=True position=(20.0, 8.0, 16.0) rotation=(0.0, 0.0, 0.0)", s[3]);
        // A drag turns the free camera around the car.
        Assert.Matches(@"FreeCamera active=True position=\(19\.\d, 7\.\d, 15\.\d\) rotation=\(359\.\d, 1\.[1-9]", s[4]);
        // Mid-blend at 0.5 s the anim camera is about halfway from the free camera (20, 8, 16) to
        // the lock camera (6, 8, 30): 20 − 7.2 = 12.8 and 16 + 6.9 = 22.9.
        Assert.Contains("AnimCamera active=True position=(12.8, 7.9, 22.9)", s[5]);
        // By 1.2 s the blend is over: the anim camera is inactive at the lock camera's place, and
        // the lock camera is active there.
        Assert.Contains("AnimCamera active=False position=(6.0, 8.0, 30.0)", s[6]);
        Assert.Contains("LockCamera active=True position=(6.0, 8.0, 30.0)", s[7]);
        // Switching back to free ends at the dragged spot from s[4], so the drag outlasts the
        // lock.
        Assert.Matches(@"AnimCamera active=False position=\(19\.\d, 7\.\d, 15\.\d\)", s[8]);
        Assert.Matches(@"FreeCamera active=True position=\(19\.\d, 7\.\d, 15\.\d\)", s[9]);
        // Locking again returns to the same place behind the car.
        Assert.Contains("AnimCamera active=False position=(6.0, 8.0, 30.0)", s[10]);
        Assert.Contains("LockCamera active=True position=(6.0, 8.0, 30.0)", s[11]);
    }

    [Fact]
    public void theMinimapRadarArrowAndFrameCounterFollowTheCarAndTheNextSpot()
    {
        // Hovers Pause, then moves the car so the minimap and radar update. Start is clicked and
        // the car is moved to (0, 0, 30) for a bare show, then to a spot behind the camera.
        string output = Play.inGame("hover " + hud + "Pause", "wait 0.1", "show " + hud + "Radar/Arrow", "move " + car + " 20 0 0 90", "wait 2", "show " + hud + "Minimap/Map",
            "show " + hud + "Minimap/CheckIcon", "show " + hud + "Radar/Arrow", "click " + hud + "Start", "move " + car + " 0 0 30", "wait 0.5", "show",
            "move " + car + " 39 -20 63", "wait 3", "show " + hud + "Radar/Arrow");
        // While hovering, the arrow sits below centre, turned 270°.
        Assert.Contains("Arrow active=True position=(0.0, -109.1, 0.0) rotation=(0.0, 0.0, 270.0)", output);
        // With the car heading 90°, the map is shown turned 90°.
        Assert.Contains("Map active=True position=(0.0, 20.0, 0.0) rotation=(0.0, 0.0, 90.0)", output);
        Assert.Contains("CheckIcon active=True position=(30.0, 20.0, 0.0)", output);
        Assert.Matches(@"Arrow active=True position=\(-60\d\.\d, -30\d\.\d, 0\.0\)", output);
        // A spot behind and above the camera whose mirrored point is on screen: the arrow points as when hovering.
        Assert.Matches(@"Arrow active=True position=\(-351\.8, -214\.9, 0\.0\) rotation=\(0\.0, 0\.0, 269\.\d\)", output);
        // "show\n" matches only the bare show, since show commands with a path go on with a space.
        string screen = Play.after(output, "show\n");
        Assert.Contains("label " + hud + "Fps: 60.00 FPS", screen);
        // After Start, the minimap shows the park icon instead of the check icon.
        Assert.Contains("sprite " + hud + "Minimap/ParkIcon: icon_park", screen);
        Assert.DoesNotContain("CheckIcon", screen);
        Assert.DoesNotContain("Tutorial", screen);
        // The cursor changes on the desktop only.
        Assert.DoesNotContain("Cursor", output);
        // Desktop run: hovering a button and then the background prints a cursor change after each
        // short wait.
        string desktop = Play.runWith("--platform desktop", Play.newPrefs(), null, Play.toTitle, "hover " + menu + "Play", "wait 0.1",
            "hover " + menu + "Background", "wait 0.1");
        Assert.Contains("> hover " + menu + "Play\n> wait 0.1\nCursor: hover\n> hover " + menu + "Background\n> wait 0.1\nCursor: pointer\n", desktop);
    }

    [Fact]
    public void theFreeContinueShowsAnAdThenContinuesWithTheHeartsTheClockTheMusicAndTouchesBack()
    {
        // crash hits a map cone with the car, and free clicks the free continue button.
        string crash = "collide " + car + " " + world + "Map/Cone 10", free = "click " + game + "HitContinue/Buttons/Free";
        // Four crashes use up the hearts, then a free continue follows. Waiting 91 s runs out the
        // clock, and a second free continue follows. The pause menu is shown last.
        string output = Play.inGame("click " + hud + "Start", "wait 0.5", crash, crash, crash, crash, "wait 2", free, "wait 2", "show",
            "wait 91", free, "wait 2", "show", "click " + hud + "Pause", "wait 1", "show");
        // Text printed by each free continue: the analytics event, the finished ad, then the music
        // starting again.
        string shown = "Free\nAnalytics: event HitContinueForFree HitContinueForFree HitContinueForFree 1\nUnity Ads : Finished\nAudio: PlayMusic AmbianceMusic1\n";
        // Split gives one more piece than there are matches, so 3 pieces means exactly two free
        // continues.
        Assert.Equal(3, output.Split(new[] { shown }, System.StringSplitOptions.None).Length);
        // A hit after the last heart changes nothing.
        Assert.DoesNotContain("Error", output);
        // No command in the run may be dropped.
        Assert.DoesNotContain("dropped", output);
        string[] s = of(output);
        // After a crash-out the hearts come back and the clock runs on from zero; after a time-over it starts again.
        // Either continue costs the third star.
        foreach (string hudShown in s.Take(2))
        {
            // Time is minutes:seconds:hundredths, as UtilParking.FormatSeconds prints it, so both
            // shows read 88 s.
            Assert.Contains("label " + hud + "Time: 01:28:", hudShown);
            Assert.Contains("sprite " + hud + "Heart2: heart", hudShown);
            Assert.Contains("sprite " + hud + "Star1: star", hudShown);
            Assert.DoesNotContain("Star2", hudShown);
            Assert.DoesNotContain("HitContinue", hudShown);
        }
        // s[2] is the pause menu, whose Resume button shows the play sprite.
        Assert.Contains("sprite " + game + "Pause/Resume: play", s[2]);
    }
}

// Jobs 17-19: car and map effects, UI helpers, the car picker.
public class LookJobTests
{
    [Fact]
    public void theBoughtSkinItsLooksAndTheMapPropsShowAndResetWithTheLevel()
    {
        // flip puts the car at (5, 0, 5) on heading 30° and upside down, printed later as rotation
        // (0, 30, 180). police is one light of the map's police car.
        const string skin = car + "/Car1", map = world + "Map", spot = "show " + world + "Levels/Level00/CheckPoint", flip = "move " + car + " 5 0 5 30 0 180",
            police = map + "/Police/PoliceCar/Lights/Red";
        // Buys the second car and plays with it, then shows the windmill 0.5 s apart and turns a
        // front wheel to check the spare. It moves the cone, reaches the checkpoint, restarts, and
        // then flips the car twice, once left still and once driven. Last, it scrolls the track
        // and shows the police light 5.25 s apart.
        string output = Play.run(with(toGarage, "click " + garage + "Right", "click " + garage + "Buy", "click " + garage + "Play", "wait 3",
            "show " + car, "show " + skin, "show " + map + "/Windmill", "wait 0.5", "show " + map + "/Windmill", "move " + skin + "/Wheels/WheelFL 0 0 0 45", "wait 0.1",
            "show " + skin + "/Wheels/Spare", "show " + map + "/Roadworks",
            "move " + map + "/Cone 40 0 40", "click " + hud + "Start", "move " + car + " 0 0 30", "wait 1", spot,
            "click " + hud + "Pause", "wait 1", "click " + game + "Pause/Restart", "wait 2", spot, "show " + map + "/Cone",
            flip, "wait 1", "show " + skin + "/Shadow", "wait 2.5", "show " + car, flip, "speed " + car + " 0 0 5", "wait 4", "show " + car, "speed " + car + " 0 0 10", "wait 1",
            "show " + map + "/Track", "show " + police, "wait 5.25", "show " + police, "show"));
        Assert.Contains("Car1 active=True", output);
        // Two shows 0.5 s apart must differ, so the windmill turns.
        MatchCollection turns = Regex.Matches(output, "Windmill active=True .*");
        Assert.NotEqual(turns[0].Value, turns[1].Value);
        // The spare copies the 45° turn given to the front-left wheel.
        Assert.Contains("Spare active=True position=(0.0, 0.0, 0.0) rotation=(0.0, 45.0, 0.0)", output);
        Assert.Contains("Roadworks active=False", output);
        // The "1" ends the "wait 1" echo, so right after reaching (0, 0, 30) the checkpoint is
        // already hidden.
        Assert.Contains("1\n> " + spot + "\n" + world + "Levels/Level00/CheckPoint active=False", output);
        // Everything from the last Restart on.
        string restarted = Play.after(output, "click " + game + "Pause/Restart");
        Assert.Contains("CheckPoint active=True", restarted);
        // Restart puts the moved cone back from (40, 0, 40) to its place.
        Assert.Contains("Cone active=True position=(5.0, 0.0, 10.0)", restarted);
        // The first play already has the skin's wheels and centre of mass.
        string firstPlay = output.Substring(0, output.IndexOf("> show " + skin));
        Assert.Contains("allWheels = [WheelFL, WheelFR, WheelBL, WheelBR]", firstPlay);
        Assert.Contains("centerOfMass = COG", firstPlay);
        // Flipped, the shadow stays flat; still for 3 s the car is righted a unit up on its heading; moving it is not.
        Assert.Contains("Shadow active=True position=(5.0, 0.0, 5.0) rotation=(0.0, 30.0, 0.0)", restarted);
        Assert.Contains("PlayerCar active=True position=(5.0, 1.0, 5.0) rotation=(0.0, 30.0, 0.0)", restarted);
        Assert.Contains("PlayerCar active=True position=(5.0, 0.0, 5.0) rotation=(0.0, 30.0, 180.0)", restarted);
        // The track scrolls by half the speed along the car's heading, 30° off the velocity: 5 for 4 s, then 10 for 1 s.
        Assert.Contains("offset = (13.0, 0.0)", restarted);
        // The police light's brightness differs between the two shows 5.25 s apart, so it flashes.
        MatchCollection flashes = Regex.Matches(restarted, "brightness = .*");
        Assert.NotEqual(flashes[0].Value, flashes[1].Value);
        Assert.Contains("lighting: ambient RGBA(1.000, 1.000, 1.000, 1.000), skybox sky, lightmaps [lightmap_far/lightmap_near]", restarted);
    }

    [Fact]
    public void tablesScrollingAndTheKnobWork()
    {
        // The first store pack, the level buttons' name stem, and the settings knob.
        const string pack = store + "Packs/Pack0", element = levels + "Levels/element", knob = game + "Settings/Knob";
        string output = Play.run(with(Play.toTitle, "click " + menu + "RemoveAds", "wait 1", "click " + store + "Up", "click " + store + "Down", "show " + pack,
            "click " + store + "Down", "click " + store + "Down", "click " + store + "Down", "show " + pack,
            "click " + store + "Back", "wait 1", "click " + menu + "Play", "wait 1", "show " + element + "01", "show " + element + "11", Play.toGame.Skip(3).ToArray(),
            pauseToSettings, "press " + knob, "drag 0 -100", "wait 0.1", "drag -100 -100", "wait 0.1", "release " + knob, "show " + knob + "/Dial",
            "show " + knob + "/Fill"));
        // After Up then Down the first pack is at y 50, and three more Downs move it to 120.
        Assert.Contains("Pack0 active=True position=(0.0, 50.0, 0.0)", output);
        Assert.Contains("Pack0 active=True position=(0.0, 120.0, 0.0)", output);
        // Level buttons are laid out in a grid, so element01 and element11 differ in both x and y.
        Assert.Contains("element01 active=True position=(283.3, -50.0, 0.0)", output);
        Assert.Contains("element11 active=True position=(750.0, -400.0, 0.0)", output);
        // Dragging the knob down and then left turns its dial and sets its fill.
        Assert.Contains("Dial active=True position=(0.0, 0.0, 0.0) rotation=(0.0, 0.0, 333.4)", output);
        Assert.Contains("fillAmount = 0.0737", Play.after(output, "show " + knob + "/Fill"));
    }

    [Fact]
    public void thePickerCyclesItsCarsAndGoingToTheUnknownCityLogsAnError()
    {
        // ChangeCar is clicked once to show Car1, then twice more to come back to Car0. Then Go to
        // City is clicked.
        string output = Play.run(with(toGarage, "gui ChangeCar", "wait 0.1", "show /Garage World/Picker/Car1", "gui ChangeCar", "wait 0.1", "gui ChangeCar",
            "wait 0.1", "show /Garage World/Picker/Car0", "gui Go to City", "wait 3", "show"));
        Assert.Contains("Picker/Car1 active=True", output);
        Assert.Contains("Picker/Car0 active=True", output);
        // The city scene can't load, so an error is logged and the garage stays on screen.
        Assert.Contains("Error: Scene 'MafiaCity' couldn't be loaded", output);
        Assert.Contains("sprite " + garage + "Play: play", Play.after(output, "show"));
    }
}
