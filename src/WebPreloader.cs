/*
 * When its animation ends, endAnimation asks TransitionManager to open WebGameScene.
 */
using UnityEngine;

public class WebPreloader : MonoBehaviour
{
    public GameObject thumbsObject;

    private void Start()
    {
    }

    public void endAnimation()
    {
        CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("WebGameScene", null);
    }
}
