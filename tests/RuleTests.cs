using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on, called on the game's own classes in the test process.
public class RuleTests
{
    static RuleTests()
    {
        Environment.SetEnvironmentVariable("PREFS_FILE", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid() + ".json"));
    }

    static DataManager data
    {
        get { return DataManager.Instance; }
    }

    static void freshProgress()
    {
        data.persistentObject.resetProgress();
        data.currentPack = 0;
        data.currentLevel = 0;
    }

    [Fact]
    public void completingALevelKeepsTheBestStarsAndUnlocksTheNext()
    {
        freshProgress();
        data.currentLevel = 3;
        data.levelComplete(2);
        data.levelComplete(1);
        Assert.Equal(2, data.persistentObject.starsLevels[3]);
        Assert.True(data.isLevelActive(0, 4));
        Assert.False(data.isLevelActive(0, 5));
        // Level 3 itself is still locked, so its stars don't count.
        Assert.Equal(0m, data.totalStars);
        data.persistentObject.unlockLevels[3] = true;
        Assert.Equal(2m, data.totalStars);
        // The first level is always open.
        Assert.True(data.isLevelActive(0, 0));
    }

    [Fact]
    public void nextAndLastLevelStayInsideThePack()
    {
        freshProgress();
        data.currentLevel = 11;
        Assert.True(data.isLastLevel);
        data.setNextLevel();
        Assert.Equal(11, data.currentLevel);
        data.currentLevel = 4;
        data.setNextLevel();
        Assert.Equal(5, data.currentLevel);

        data.setLastLevel();
        Assert.Equal(0, data.currentLevel);
        data.persistentObject.unlockLevels[6] = true;
        data.setLastLevel();
        Assert.Equal(6, data.currentLevel);
        data.unlockAllLevels();
        data.setLastLevel();
        Assert.Equal(11, data.currentLevel);
    }

    [Fact]
    public void resetProgressKeepsDiamondsAndSettings()
    {
        freshProgress();
        data.persistentObject.diamonds = 7;
        data.persistentObject.steerType = SteerType.BAR;
        data.buyNewCar(2);
        data.persistentObject.unlockLevels[2] = true;
        data.resetProgress();
        Assert.False(data.persistentObject.boughtCars[2]);
        Assert.False(data.persistentObject.unlockLevels[2]);
        Assert.Equal(7, data.persistentObject.diamonds);
        Assert.Equal(SteerType.BAR, data.persistentObject.steerType);
    }

    [Fact]
    public void starsFollowTheTimeLimitsAndAContinueCostsTheThird()
    {
        GameObject go = new GameObject("Hud");
        go.SetActive(false);
        GameHud hud = go.AddComponent<GameHud>();
        hud.currentLevel = go.AddComponent<LevelClass>();
        hud.currentLevel.timeLevel = new float[] { 30, 60, 90 };
        hud.levelTime = 29;
        Assert.Equal(3, hud.finalStars);
        hud.levelTime = 45;
        Assert.Equal(2, hud.finalStars);
        hud.levelTime = 61;
        Assert.Equal(1, hud.finalStars);
        UnityEngine.Object.DestroyImmediate(go);
    }

    [Fact]
    public void utilParkingWrapsAnglesAndFormatsTime()
    {
        Assert.Equal(-90f, UtilParking.NormalizeAngleDeg(270), 3);
        Assert.Equal(-170f, UtilParking.NormalizeAngleDeg(190), 3);
        Assert.Equal(20f, UtilParking.ShortAngleDifDeg(10, 350), 3);
        Assert.Equal("01:15:25", UtilParking.FormatSeconds(75.25f));
        Assert.Equal("00:00:00", UtilParking.FormatSeconds(0));
    }

    [Fact]
    public void theSaveObjectRoundTripsThroughTheObscuredPrefs()
    {
        freshProgress();
        data.persistentObject.diamonds = 42;
        data.persistentObject.starsLevels[1] = 3;
        data.persistentObject.steerSensitivity = 0.25f;
        CustomSimpleSingleton<PlayerPrefsSerializer>.Instance.savePersistentObject();

        string saved = File.ReadAllText(Environment.GetEnvironmentVariable("PREFS_FILE"));
        Assert.DoesNotContain("diamonds", saved);

        PersistentObjectData loaded = new PersistentObjectData();
        Newtonsoft.Json.JsonConvert.PopulateObject(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString(DataManager.PERSISTENT_DATA_TAG), loaded);
        Assert.Equal(42, loaded.diamonds);
        Assert.Equal(3, loaded.starsLevels[1]);
        Assert.Equal(0.25f, loaded.steerSensitivity);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, loaded.deviceUniqueIdentifier);
    }
}
