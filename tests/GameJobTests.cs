/*
 * Runs the game through the Play command runner and checks the text it prints. Each case starts
 * from a route such as toTitle or toGarage, adds commands (click, wait, show, press, drag, axis,
 * key, move, collide, send) and runs them. The assertions read of(output) as the show snapshots in
 * order, so s[i] is the i-th show, and a show of a single path counts too. Other checks search the
 * whole output for logged events and store callbacks. runWith with a shared prefs store lets a
 * second run read the progress the first one saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Jobs 2-4: the screens, the level select and the garage.
public class ScreenJobTests
{
    [Fact]
    public void screensSwapThroughTheTransitionAndPanelsStackOverTheBasePanel()
    {
        // Seven shows in order: the level select; the title after Back; the title after Home; the
        // transition 0.3 s into opening level 1; the garage once that transition ends; the pause
        // panel over a running game; and the title after the pause menu's Menu.
        string output = Play.run(Play.toTitle, "click " + title + "Menu/Play", "wait 1", "show",
            "click " + levels + "Back", "wait 1", "show",
            "click " + title + "Menu/Play", "wait 1", "click " + levels + "Home", "wait 1", "show",
            "click " + title + "Menu/Play", "wait 1", "click " + levels + "Levels/element00", "wait 0.3", "show",
            "click " + levels + "Back", "wait 3", "show",
            "click " + garage + "Play", "wait 3", "click " + hud + "Pause", "wait 1", "show",
            "click " + game + "Pause/Menu", "wait 3", "show");
        string[] s = of(output);
        Assert.Contains("sprite " + levels + "Back: back", s[0]);
        Assert.DoesNotContain("Menu/Play", s[0]);
        // Back, Home and the pause menu's Menu all land on the title with no level select or game
        // left under it.
        foreach (int i in new[] { 1, 2, 6 })
        {
            Assert.Contains("sprite " + title + "Menu/Play: play", s[i]);
            Assert.DoesNotContain("LevelSelect", s[i]);
            Assert.DoesNotContain("/Game/", s[i]);
        }
        // 0.3 s into the change the black transition covers the screen, and the Back clicked then
        // is dropped, so the garage still opens in s[4].
        Assert.Contains("sprite /UI Root/Transition/Back: black", s[3]);
        Assert.StartsWith("> click " + levels + "Back\nclick dropped: touch input is off", Play.after(output, "click " + levels + "Back"));
        Assert.Contains("sprite " + garage + "Play: play", s[4]);
        Assert.DoesNotContain("Titlescreen", s[4]);
        Assert.DoesNotContain("Transition", s[4]);
        // The pause panel stacks over the game: Resume is listed while the HUD's Start is not.
        Assert.Contains("sprite " + game + "Pause/Resume: play", s[5]);
        Assert.DoesNotContain("Hud/Start", s[5]);
    }

    [Fact]
    public void levelSelectShowsTwelveLevelsOpensOnlyTheOpenOnesAndKeepsTheOnlyPack()
    {
        // The sixth level (element05) is locked, and there is a single pack, so its click and the
        // Next and Prev arrows must leave the screen unchanged.
        string output = Play.run(Play.toTitle, "click " + title + "Menu/Play", "wait 1", "show",
            "click " + levels + "Levels/element05", "wait 3", "click " + levels + "Next", "wait 1",
            "click " + levels + "Prev", "wait 1", "show", "click " + levels + "Levels/element00", "wait 3", "show");
        string[] s = of(output);
        for (int i = 0; i < 12; i++)
        {
            // Buttons run element00 to element11 with Number labels 1 to 12, and only the first is
            // Open.
            string button = levels + "Levels/element" + i.ToString("00");
            Assert.Contains("label " + button + "/Number: " + (i + 1), s[0]);
            Assert.Contains(i == 0 ? "sprite " + button + "/Open" : "sprite " + button + "/Locked", s[0]);
        }
        // No button shows a star before any level has been played.
        Assert.DoesNotContain("Star", s[0]);
        // The whole snapshot is identical, so the locked click and the arrows changed nothing
        // visible.
        Assert.Equal(s[0], s[1]);
        // No screen view is logged until the open level is clicked, so the locked click and the
        // arrows count as no visit.
        Assert.DoesNotContain("screenview", output.Substring(0, output.IndexOf("> click " + levels + "Levels/element00")));
        Assert.Contains("sprite " + garage + "Play: play", s[2]);
    }

    [Fact]
    public void theGarageBrowsesBuysWithDiamondsOrOpensTheStoreAndPlaysOnlyOwnedCars()
    {
        string right = "click " + garage + "Right", buy = "click " + garage + "Buy";
        // The shows in order are car 0 (owned), car 1 for sale, car 1's stand object after buying,
        // the garage at car 1, the store after trying car 4, car 9's stand object, and the garage
        // at car 9.
        string output = Play.run(with(toGarage, "show", right, "show", buy, "show /Garage World/Stand/Car1", "show",
            right, right, right, buy, "wait 1", "show", "send /UI Root/Garage clickNext", "wait 3",
            "click /UI Root/Store/Back", "wait 1", right, right, right, right, right, "show /Garage World/Stand/Car9", "show"));
        string[] s = of(output);
        // Car 0 is owned from the start, so Play shows and there is neither a Left arrow nor a Buy
        // button.
        Assert.Contains("sprite " + garage + "Play: play", s[0]);
        Assert.DoesNotContain("Menu/Left", s[0]);
        Assert.DoesNotContain("Menu/Buy", s[0]);
        // Car 1 costs 1 diamond; a car not owned offers Buy and the arrows but no Play.
        Assert.Contains("label " + garage + "Buy/Label: buy for 1", s[1]);
        Assert.Contains("sprite " + garage + "Left: arrow_left", s[1]);
        Assert.DoesNotContain("Menu/Play", s[1]);
        Assert.Contains("BuyNewCar BuyNewCar_Type1", output);
        Assert.Contains("Car1 active=True", s[2]);
        Assert.Contains("sprite " + garage + "Play: play", s[3]);
        Assert.DoesNotContain("Menu/Buy", s[3]);
        // Car 4 costs 15 of the 9 diamonds left: the store opens, and play does nothing.
        Assert.Contains("sprite /UI Root/Store/Back: back", s[4]);
        Assert.DoesNotContain("BuyNewCar_Type4", output);
        Assert.DoesNotContain("_subscreen_Game", output);
        // Car 9 is the last, shown by its missing Right arrow, and it costs 100.
        Assert.Contains("Car9 active=True", s[5]);
        Assert.Contains("label " + garage + "Buy/Label: buy for 100", s[6]);
        Assert.DoesNotContain("Menu/Right", s[6]);
    }
}

// Jobs 5-7: driving, playing a level and failing it.
public class DrivingJobTests
{
    const string controls = "show " + hud + "Controls";

    [Fact]
    public void theControlsGiveSteerThrottleBrakeAndHandBrakeByTheChosenTypeAndSide()
    {
        string pedals = hud + "Controls/Pedals/", wheel = hud + "Controls/Left/Steer/Wheel";
        // inGame runs three routes, and the shows keep counting across them: three control
        // readouts in the default game, two after choosing arrows on the right, and two after
        // choosing tilt.
        string output = Play.inGame(with(new[] { "click " + hud + "Start", "wait 0.5",
            "press " + pedals + "Throttle", "key Space down", controls,
            "release " + pedals + "Throttle", "key Space up", "axis Vertical -1", "axis Horizontal 1", controls,
            "axis Vertical 0", "axis Horizontal 0", "press " + wheel, "drag 0 -100", "wait 0.1", controls, "release " + wheel },
            with(toSettings("Arrows", "Right"), "show", "press " + hud + "Controls/Right/Steer/Arrows/SteerLeft", controls,
            "release " + hud + "Controls/Right/Steer/Arrows/SteerLeft"),
            with(toSettings("Tilt"), "show", "press " + pedals + "GearStick", "show " + pedals + "GearStick")));
        string[] s = of(output);
        // Holding the throttle pedal while the Space key is down gives full throttle and hand
        // brake together.
        Assert.Contains("steer = 0\n    throttle = 1\n    brake = 0\n    handBrake = 1", s[0]);
        // The keyboard axes work too: Vertical -1 brakes, and Horizontal 1 steers 0.6, which is
        // full lock at the default sensitivity (0.2 + 0.8 * 0.5).
        Assert.Contains("steer = 0.6\n    throttle = 0\n    brake = 1\n    handBrake = 0", s[1]);
        // A touch straight below the wheel's centre turns it a quarter: -0.5 at the default sensitivity.
        Assert.Contains("steer = -0.3\n", s[2]);
        Assert.Contains("sprite " + hud + "Controls/Right/Steer/Arrows/SteerLeft: arrow_left", s[3]);
        Assert.DoesNotContain("Controls/Left/", s[3]);
        Assert.DoesNotContain("Wheel", s[3]);
        // Holding SteerLeft gives full left lock, the mirror of the 0.6 in s[1].
        Assert.Contains("steer = -0.6\n", s[4]);
        // With tilt chosen and no side given, the tilt bar sits on the right and no steering wheel
        // or arrows are listed.
        Assert.Contains("sprite " + hud + "Controls/Right/Tilt/Bar: tilt_bar", s[5]);
        Assert.DoesNotContain("Steer/", s[5]);
        // The GearStick carries a ShiftStick that reads False after the press.
        Assert.Contains("ShiftStick\n    animatorObject = GearStick\n    value = False", s[6]);
    }

    [Fact]
    public void aLevelRunsFromStartThroughTheCheckpointToTheParkingPlaceAndItsStarsAreSaved()
    {
        string prefs = Play.newPrefs();
        // A fresh prefs store is shared with the second run below, so the stars and unlocks saved
        // here are read back there.
        string output = Play.runWith("", prefs, null, with(Play.toGame, "show", "click " + hud + "Start", "wait 31", "show",
            "move " + car + " 0 0 29", "wait 0.5", "show /Game Container/Levels/Level00/CheckPoint",
            "move " + car + " 10 0 40 0", "wait 0.5", "show", "move " + car + " 10 0 37 90", "wait 0.5", "show",
            "move " + car + " 10 0 40 90", "wait 1", "show", "wait 1", "show", "wait 4", "show",
            "click " + game + "Complete/Continue", "wait 3", "click " + garage + "Play", "wait 3", "show"));
        string[] s = of(output);
        Assert.Contains("label " + hud + "Time: 01:30:00", s[0]);
        // The 90 s limit minus the 31 s waited leaves 00:59, and by then only the first star is
        // shown.
        Assert.Contains("label " + hud + "Time: 00:59:0", s[1]);
        Assert.Contains("sprite " + hud + "Star1: star", s[1]);
        Assert.DoesNotContain("Star2", s[1]);
        Assert.Contains("CheckPoint active=False", s[2]);
        // At the spot but facing 0, no parking bar appears. Facing 90 but 3 units short, the bar
        // shows without a countdown. Only in place does the 5 s countdown start.
        Assert.DoesNotContain("ParkingBar", s[3]);
        Assert.Contains("sprite " + game + "ParkingBar/Progress: bar", s[4]);
        Assert.DoesNotContain("CountDown", s[4]);
        Assert.Contains("label " + game + "ParkingBar/CountDown/Timer: Wait for 5 seconds", s[5]);
        Assert.Contains("Timer: Wait for 4 seconds", s[6]);
        // The clock stops while parking.
        Assert.Contains(s[5].Split('\n')[1], s[6]);
        Assert.Contains("LevelComplete Pack0 Level0 2", output);
        Assert.Contains("label " + game + "Complete/Title: level complete", s[7]);
        // After Continue and the garage's Play, the new run's clock reads 01:35:00, a different
        // limit from the first level's 01:30:00.
        Assert.Contains("label " + hud + "Time: 01:35:00", s[8]);

        // In the second run on the same prefs, level 1 has kept one star, level 2 is open and
        // level 3 is still locked.
        string next = of(Play.runWith("", prefs, null, Play.toTitle, "click " + title + "Menu/Play", "wait 1", "show"))[0];
        Assert.Contains("element00/Star1: star", next);
        Assert.DoesNotContain("element00/Star2", next);
        Assert.Contains("element01/Open", next);
        Assert.Contains("element02/Locked", next);
    }

    [Fact]
    public void crashesABrokenPackageAndTheTimeEndTheRunWhichContinuesAbandonsOrRestarts()
    {
        string right = "click " + garage + "Right", buy = "click " + garage + "Buy", crash = "collide " + car + " /Game Container/Map/Ground ";
        string next = "click " + game + "HitContinue/Buttons/";
        // Cars 1 to 3 cost 9 of the 10 diamonds.
        string output = Play.run(with(toGarage, right, buy, right, buy, right, buy, "click " + garage + "Play", "wait 3",
            "click " + hud + "Start", "wait 24.5", crash + "1", crash + "5", "wait 0.5", "show", crash + "5", crash + "5", "wait 1", "show",
            next + "Continue", "wait 1", "show", "collide /Game Container/Map/Package /Game Container/Map/Ground 5", "wait 1", "show",
            next + "Continue", "wait 1", "show", "click /UI Root/Store/Back", "wait 1", next + "Abandon", "wait 1", "show",
            "click " + game + "Fail/Restart", "wait 3", "show", "click " + hud + "Start", "wait 91", "show",
            next + "Abandon", "wait 1", "click " + game + "Fail/Levels", "wait 3", "show"));
        string[] s = of(output);
        // After the first two crashes only Heart1 is listed; two more crashes bring up the crashed
        // popup in s[1].
        Assert.Contains("sprite " + hud + "Heart1: heart", s[0]);
        Assert.DoesNotContain("Heart2", s[0]);
        Assert.Contains("label " + game + "HitContinue/Title: you crashed", s[1]);
        // A continue for a diamond gives back the hearts and 10 s of the 25 s played.
        Assert.Equal(2, output.Split(new[] { "event ContinueForDiamond" }, StringSplitOptions.None).Length);
        Assert.Contains("sprite " + hud + "Heart2: heart", s[2]);
        Assert.Contains("label " + hud + "Time: 01:14:", s[2]);
        // The package hitting the ground hard ends the run under its own title.
        Assert.Contains("label " + game + "HitContinue/Title: Cargo Dropped", s[3]);
        Assert.Contains("sprite /UI Root/Store/Back: back", s[4]);
        // Abandon from the popup fails the level.
        Assert.Contains("label " + game + "Fail/Title: level failed", s[5]);
        // Restart resets both the clock and the hearts.
        Assert.Contains("label " + hud + "Time: 01:30:00", s[6]);
        Assert.Contains("sprite " + hud + "Heart2: heart", s[6]);
        // Waiting 91 s runs past the 90 s limit.
        Assert.Contains("label " + game + "HitContinue/Title: time over", s[7]);
        // Levels from the fail panel returns to the level select with no game left under it.
        Assert.Contains("sprite " + levels + "Levels/element00: level", s[8]);
        Assert.DoesNotContain("/Game/", s[8]);
    }
}

// Jobs 8-9: the settings and the store.
public class SettingsStoreJobTests
{
    [Fact]
    public void settingsSwitchSoundSetSensitivityRestorePurchasesAndResetProgress()
    {
        string settings = game + "Settings/";
        // The shows are the music switch and the sensitivity slider after reopening the settings,
        // the controls after Resume with Horizontal 1, and the garage reached through level 1
        // after the reset.
        string output = Play.run(with(toGarage, "click " + garage + "Right", "click " + garage + "Buy", "click " + garage + "Play", "wait 3",
            pauseToSettings, "click " + settings + "Music", "click " + settings + "Sound", "press " + settings + "Sensitivity", "drag 25 0",
            "release " + settings + "Sensitivity", "click " + settings + "Restore", "click " + settings + "Reset", "click " + settings + "Back", "wait 1",
            "click " + game + "Pause/Settings", "wait 1", "show " + settings + "Music", "show " + settings + "Sensitivity",
            "click " + settings + "Back", "wait 1", "click " + game + "Pause/Resume", "wait 1", "axis Horizontal 1", "show " + hud + "Controls",
            "click " + hud + "Pause", "wait 1", "click " + game + "Pause/Menu", "wait 3", "click " + title + "Menu/Play", "wait 1",
            "click " + levels + "Levels/element00", "wait 3", "show"));
        // Switching Music and Sound off sets each audio category's volume to 0, and Restore
        // reports the restored transactions.
        Assert.Contains("Audio: SetCategoryVolume Music 0", output);
        Assert.Contains("Audio: SetCategoryVolume Sound 0", output);
        Assert.Contains("onTransactionsRestored True", output);
        string[] s = of(output);
        // Reset is clicked before the settings are reopened, so the music switch staying off and
        // the 0.75 sensitivity show that resetting progress leaves both settings alone.
        Assert.Contains("value = False", s[0]);
        // Dragged a quarter of its width right of its middle, the slider gives 0.75, and full lock steers 0.2 + 0.8 * 0.75.
        Assert.Contains("value = 0.75", s[1]);
        Assert.Contains("steer = 0.8\n", s[2]);
        // The car bought before the reset is for sale again.
        Assert.Contains("label " + garage + "Buy/Label: buy for 1", s[3]);
    }

    [Fact]
    public void anUnpaidDiamondPackShowsTheFailedPurchasePopupWhichClosesBackToTheStore()
    {
        string right = "click " + garage + "Right", buy = "click " + garage + "Buy", crash = "collide " + car + " /Game Container/Map/Cone 10";
        string next = "click " + game + "HitContinue/Buttons/Continue";
        // From the title's store, and from a continue with none of the 10 diamonds left after cars 1 to 3 and a continue.
        string[][] routes = { new[] { Play.toTitle, "click " + title + "Menu/RemoveAds", "wait 1" },
            with(toGarage, right, buy, right, buy, right, buy, "click " + garage + "Play", "wait 3", "click " + hud + "Start",
                crash, crash, crash, "wait 2", next, "wait 1", crash, crash, crash, "wait 2", next, "wait 1") };
        // Both routes reach the same store and run the same checks. Only the last show differs, by
        // where the store was opened from.
        foreach (string[] route in routes)
        {
            string output = Play.run(with(route, "show",
                "click /UI Root/Store/Packs/Pack1", "wait 1", "show", "click /UI Root/PurchaseFailed/Cancel", "wait 1", "show",
                "click /UI Root/Store/Packs/Pack0", "wait 1", "show", "click /UI Root/PurchaseFailed/Cancel", "wait 1", "click /UI Root/Store/Back", "wait 1", "show"));
            string[] s = of(output);
            Assert.Contains("label /UI Root/Store/Packs/Pack1/Diamonds: 50 diamonds", s[0]);
            // Pack1 sells 50 diamonds; its failed purchase is logged with its product id, and the
            // popup replaces the store.
            Assert.Contains("onPurchaseFailed com.example.carparking.diamond1", output);
            Assert.Contains("label /UI Root/PurchaseFailed/Message: purchase failed", s[1]);
            Assert.DoesNotContain("/Store/", s[1]);
            Assert.Contains("sprite /UI Root/Store/Back: back", s[2]);
            Assert.DoesNotContain("PurchaseFailed", s[2]);
            // Pack0 fails the same way and brings the popup back.
            Assert.Contains("label /UI Root/PurchaseFailed/Message: purchase failed", s[3]);
            // No click anywhere in either route is dropped.
            Assert.DoesNotContain("dropped", output);
            // route == routes[0] compares array references and holds only for the first route.
            // Closing the store returns to the title's menu or to the crashed popup.
            Assert.Contains(route == routes[0] ? "sprite " + title + "Menu/RemoveAds: remove_ads" : "label " + game + "HitContinue/Title: you crashed", s[4]);
        }
    }
}
