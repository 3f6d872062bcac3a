/*
 * Loads and saves the single PersistentObjectData as JSON in ObscuredPrefs. getPersistentObject
 * builds defaults on its first call, overlays any stored JSON onto them and caches the result;
 * savePersistentObject writes the cached object back. The prefs settings come from DataManager and
 * are applied once, during the first load.
 */
using UnityEngine;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerPrefsSerializer : CustomSimpleSingleton<PlayerPrefsSerializer> {
    
    private bool initialized;
    private PersistentObjectData _persistentObject;
    

    /// <summary>
    /// Called only from getPersistentObject, so ObscuredPrefs gets its key and lock level on the
    /// first load, not on a save made before any load.
    /// </summary>
    private void initialize() {
        if(!initialized) {
            initialized = true;
            // AntiCheat Library
            ObscuredPrefs.lockToDevice = CustomUnitySingletonPersistent<DataManager>.Instance.lockToDevice ? ObscuredPrefs.DeviceLockLevel.Strict : ObscuredPrefs.DeviceLockLevel.None;
            ObscuredPrefs.onAlterationDetected = onAlterationDetected;
            ObscuredPrefs.SetNewCryptoKey(CustomUnitySingletonPersistent<DataManager>.Instance.encryptionKey);
        }
    }

    /// <summary>
    /// Replaces the cached data with defaults, which the next save then writes over the stored
    /// entry.
    /// </summary>
    private void onAlterationDetected() {
        Debug.Log("Alteration Detected !!");
        _persistentObject = new PersistentObjectData();
    }

    public void savePersistentObject() {
        #pragma warning disable
        ObscuredPrefs.SetString(DataManager.PERSISTENT_DATA_TAG, JsonConvert.SerializeObject(_persistentObject));
        #pragma warning restore
    }
    
    public PersistentObjectData getPersistentObject() {
        if(_persistentObject == null) {
            initialize();
            _persistentObject = new PersistentObjectData();
            #pragma warning disable
            if(ObscuredPrefs.HasKey(DataManager.PERSISTENT_DATA_TAG)) {
                string persistentData = ObscuredPrefs.GetString(DataManager.PERSISTENT_DATA_TAG);
            #pragma warning restore
                if(!string.IsNullOrEmpty(persistentData)) {
                    // PopulateObject fills only the fields present in the JSON, so any field
                    // missing from the stored data keeps its constructor default.
                    JsonConvert.PopulateObject(persistentData, _persistentObject);
                    // When lockToDevice is set, data recorded on a different device is dropped in
                    // favour of defaults.
                    if(CustomUnitySingletonPersistent<DataManager>.Instance.lockToDevice && _persistentObject.deviceUniqueIdentifier != SystemInfo.deviceUniqueIdentifier) {
                        _persistentObject = new PersistentObjectData();
                    }
                }
            }
        }
        return _persistentObject;
    }
}
