/*
 * On an NGUI click while enabled, asks the persistent TransitionManager to navigate to sceneName.
 */
using UnityEngine;

public class NavigateToScene : MonoBehaviour {

    public string sceneName;
	void OnClick () {
        if (enabled)
        {
            CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene(sceneName);
        }
	}
}
