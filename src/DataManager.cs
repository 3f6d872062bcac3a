/*
 * Tracks the current pack, level and car, and reads and changes the saved progress in a
 * PersistentObjectData. Every read of persistentObject goes through the PlayerPrefsSerializer
 * singleton, which loads the data on first use. Progress is saved when the app quits or is paused.
 * Level indices are normalised as pack * levelsPerPack + level, and unlockLevels and starsLevels
 * have totalLevels + 1 slots so the slot after the last level can be unlocked. Some actions also
 * send analytics events.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DataManager : CustomUnitySingletonPersistent<DataManager> {

    public const int maxPacks = 1;
    public const int levelsPerPack = 12;
    public const int totalLevels = 12;
    internal bool isMenuActive;
    internal bool isMoreGamesActive;
    internal int currentPack;
    internal int currentLevel;
    internal int currentCar;
    public string encryptionKey = "YOUR_ENCRYPTION_KEY";
    public bool lockToDevice = true;
    internal List<object> sceneParams = new List<object>();
    public const string PERSISTENT_DATA_TAG = "persistantDataTag";
    
    

    // Use this for initialization
    void Start() {
    }

    /// <summary>
    /// Fetched again on each read, but the serializer caches the object, so all callers share one
    /// instance.
    /// </summary>
    public PersistentObjectData persistentObject {
        get { return CustomSimpleSingleton<PlayerPrefsSerializer>.Instance.getPersistentObject(); }
    }

    private void saveProgress() {
        CustomSimpleSingleton<PlayerPrefsSerializer>.Instance.savePersistentObject();
    }

    private void OnApplicationQuit() {
        saveProgress();
    }

    private void OnApplicationPause(bool paused) {
        if(paused) {
            saveProgress();
        }
    }

    public int maxHealth {
        get {
            return 3;
        }
    }

    /// <summary>
    /// Example: pack 0, level 5 gives 5; with levelsPerPack 12, pack 1 level 2 would give 14.
    /// </summary>
    public int currentLevelNormal {
        get {
            return currentLevel + (levelsPerPack * currentPack);
        }
    }

    /// <summary>
    /// Only levels flagged as unlocked add their stars, and the int sum is returned as a decimal.
    /// </summary>
    public decimal totalStars {
        get {
            int s = 0;
            for(int i = 0; i < totalLevels; i++) {
                if(persistentObject.unlockLevels[i]) {
                    s += persistentObject.starsLevels[i];
                }
            }
            return s;
        }
    }

    public void resetProgress() {
        persistentObject.resetProgress();
    }

    /// <summary>
    /// Keeps the best result for the level and unlocks the next slot; at level 11 of pack 0 this
    /// writes index 12, the extra array slot.
    /// </summary>
    public void levelComplete(int place) {
        persistentObject.starsLevels[currentLevelNormal] = Mathf.Max(place, persistentObject.starsLevels[currentLevelNormal]);
        persistentObject.unlockLevels[currentLevelNormal + 1] = true;
        // Analytics
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("LevelComplete", "Pack" + currentPack, "Level" + currentLevel, place);
    }

    /// <summary>
    /// With maxPacks at 1 the pack-change branch never runs, so the level climbs to 11 and then
    /// stays there.
    /// </summary>
    public void setNextLevel() {
        #pragma warning disable
        if(currentPack < maxPacks - 1 && currentLevel == 11) {
            currentPack++;
            currentLevel = 0;
        }
        #pragma warning restore
        if(currentLevel < 11) {
            currentLevel++;
        }
    }

    /// <summary>
    /// A pack counts as open when the last level of the previous pack is unlocked; pack 0 is always
    /// open.
    /// </summary>
    public bool isPackActive(int pack) {
        return pack == 0 || persistentObject.unlockLevels[(pack * levelsPerPack) - 1];
    }

    /// <summary>
    /// Level 0 of pack 0 is always open, so setLastLevel always finds a level to select.
    /// </summary>
    public bool isLevelActive(int pack, int level) {
        return (pack == 0 && level == 0) || persistentObject.unlockLevels[(pack * levelsPerPack) + level];
    }

    public void buyNewCar(int index) {
        string carDescription = "BuyNewCar_Type" + index;
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("BuyNewCar", carDescription, carDescription, 1);
        persistentObject.boughtCars[index] = true;
    }

    /// <summary>
    /// Scans from the highest pack and level downward and selects the first open one.
    /// </summary>
    public void setLastLevel() {
        for(int i = DataManager.maxPacks - 1; i >= 0; i--) {
            if(isPackActive(i)) {
                for(int j = DataManager.totalLevels - 1; j >= 0; j--) {
                    if(isLevelActive(i, j)) {
                        currentPack = i;
                        currentLevel = j;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// analyticsUserType works as a once-only flag, so the UserPaid event is sent on the first
    /// purchase only.
    /// </summary>
    public void onPurchase() {
        if(!persistentObject.analyticsUserType) {
            persistentObject.analyticsUserType = true;
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("UserType", "UserPaid", "UserPaid", 1);
        }

    }

    public int getLevelNormal(int i) {
        return currentPack * levelsPerPack + i;
    }

    public bool isLastLevel {
        get {
            return (currentLevel == 11 && currentPack == DataManager.maxPacks - 1);
        }
    }

    /// <summary>
    /// Unlocks indices 0 to 11 only; the extra slot at index 12 keeps its current value.
    /// </summary>
    public void unlockAllLevels() {
        for(int i = 0; i < totalLevels; i++) {
            persistentObject.unlockLevels[i] = true;
        }

    }
}

[Serializable]
public class PersistentObjectData {
    /// <summary>
    /// New objects start with 10 diamonds, full volumes, ads shown and the tutorial flag on, and
    /// they record the current device identifier.
    /// </summary>
    public PersistentObjectData() {
        diamonds = 10;
        upgradeArray = new int[100];
        itemArray = new bool[100];
        isShowingAds = true;
        boughtCars = new bool[30];
        unlockLevels = new bool[DataManager.totalLevels + 1];
        starsLevels = new int[DataManager.totalLevels + 1];
        musicVolume = 1.0f;
        soundVolume = 1.0f;
        analyticsUserType = false;
        completedAchievements = new bool[100];
        showCompleteTutorial = true;
        hasRatedApp = false;
        cameraType = false;
        deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        steerType = 0;
        steerPosition = 0;
        steerSensitivity = 0.5f;
    }

    public int diamonds { get; set; }

    public int[] upgradeArray { get; set; }

    public bool[] itemArray { get; set; }

    public bool isShowingAds { get; set; }

    public bool[] boughtCars { get; set; }

    public bool[] unlockLevels { get; set; }

    public int[] starsLevels { get; set; }

    public bool[] completedAchievements { get; set; }

    public int steerType { get; set; }

    public int steerPosition { get; set; }

    public float steerSensitivity { get; set; }

    public float musicVolume { get; set; }

    public float soundVolume { get; set; }

    public bool analyticsUserType { get; set; }

    public bool showCompleteTutorial { get; set; }

    public bool hasRatedApp { get; set; }

    public bool cameraType { get; set; }

    public string deviceUniqueIdentifier { get; set; }

    /// <summary>
    /// Clears the level, item, upgrade, car and achievement arrays but keeps diamonds, volumes,
    /// ads, steering, tutorial and device fields.
    /// </summary>
    public void resetProgress() {
        unlockLevels = new bool[DataManager.totalLevels + 1];
        starsLevels = new int[DataManager.totalLevels + 1];
        itemArray = new bool[100];
        upgradeArray = new int[100];
        boughtCars = new bool[30];
        completedAchievements = new bool[100];
    }
}
