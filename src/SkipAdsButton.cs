/*
 * Checks every frame and deactivates its object once the persistent data says ads are not shown.
 */
using UnityEngine;

public class SkipAdsButton : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (!CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.isShowingAds)
        {
            NGUITools.SetActive(gameObject, false);
        }
    }
}
