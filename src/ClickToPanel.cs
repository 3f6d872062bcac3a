/*
 * On press, asks the UserInterface singleton to switch to the assigned panel.
 */
using UnityEngine;

public class ClickToPanel : MonoBehaviour {
    public GameObject panel;

    void OnPress() {
        if(enabled && panel != null) {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(panel);
        }
    }
}
