/*
 * A persistent singleton whose log method adds a fixed prefix before calling Debug.Log; its
 * interstitial and banner methods are empty.
 */
using UnityEngine;

public class AdMobCustomManager : CustomUnitySingletonPersistent<AdMobCustomManager> {

    public void log(string message) {
        Debug.Log("AdMob Custom Event: " + message);
    }

    public void ShowInterstitialAd() {
    }

    public void ShowBanner() {
    }

    public void HideBanner() {
    }

    // Use this for initialization
    void Start() {

    }

}
