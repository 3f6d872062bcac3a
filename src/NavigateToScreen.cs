/*
 * On an NGUI click while enabled, asks the UserInterface singleton to change to screen sceneName,
 * passing firstPanel along.
 */
using UnityEngine;

public class NavigateToScreen : MonoBehaviour {

    public ScreenName sceneName;
    public GameObject firstPanel = null;
	void OnClick () {
        if (enabled)
        {
            CustomUnitySingleton<UserInterface>.Instance.changeScreen(sceneName, firstPanel);
        }
	}
}
