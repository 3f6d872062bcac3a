/*
 * On click, activates the assigned title screen and sends a ClickShowTitlescreen analytics event
 * tagged with the web game name and a value of 1.
 */
using UnityEngine;

public class showTitleScreen : MonoBehaviour
{
    public GameObject titleScreen;

    void Start()
    {

    }

    void OnClick()
    {
        titleScreen.SetActive(true);
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ClickShowTitlescreen", CustomUnitySingletonPersistent<WebManager>.Instance.gameName, string.Empty, 1);
    }

    void Update()
    {

    }
}
