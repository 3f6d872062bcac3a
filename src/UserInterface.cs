/*
 * Drives screen changes and a per-screen stack of panels for the NGUI interface. changeScreen
 * disables touch, runs the transition and, in its callback, swaps the active screen object and
 * clears the panel stack. setBasePanel then seeds the stack and opens any first panel that
 * changeScreen requested. goToPanel, backToPanel and backToStart tween the top panel out, block
 * touch input until the tween ends, and then update panelList and panelIndex, which points at the
 * last entry. transitionActive is set by changeScreen and cleared by endTransition.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInterface : CustomUnitySingleton<UserInterface>
{
    public GameObject storePanel;
    public TransitionAnim transition;
    public GameObject failedTransaction;
    internal bool transitionActive = false;
    private ScreenName currentScreen;
    private int panelIndex;
    private List<GameObject> panelList = new List<GameObject>();
    private GameObject screenFirstPanel;
    internal AudioListener audioListener;
    private UICamera uiCamera;
    public ScreenName defaultScreen;
    public GameObject[] screenObjects;

    protected override void CustomAwake()
    {
        // Touch input is toggled through the UICamera that renders this object's layer.
        uiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer).GetComponent<UICamera>();
        audioListener = GetComponent<AudioListener>();
        audioListener.enabled = false;

        // screenObjects is indexed by ScreenName values, so its order must follow that enum.
        for (int i = 0; i < screenObjects.Length; i++)
            screenObjects[i].SetActive(i == (int)defaultScreen);
        currentScreen = defaultScreen;

    }
    public void setTouchInput(bool value)
    {
        uiCamera.enabled = value;
    }

    public void changeScreen(ScreenName screen, GameObject firstPanel = null, System.Action endAction = null)
    {
        AnalyticsManager.Instance.changeScreen("_subscreen_" + screen);
        screenFirstPanel = firstPanel;
        setTouchInput(false);
        // While a transition runs, a second call only records firstPanel and turns touch off.
        if (!transitionActive)
        {
            transitionActive = true;
            transition.startTransition(() =>
            {
                setTouchInput(true);
                screenObjects[(int)currentScreen].SetActive(false);
                currentScreen = screen;
                foreach (GameObject aux in panelList)
                    if (aux != null)
                        aux.SetActive(false);
                // The stack is left empty here; setBasePanel must run before goToPanel or the back
                // calls, which read panelList[panelIndex].
                panelList = new List<GameObject>();
                panelIndex = 0;
                audioListener.enabled = false;
                screenObjects[(int)currentScreen].SetActive(true);
                if (endAction != null)
                    endAction();
            });
        }
    }

    public void setPanelEnabled()
    {
        if (transitionActive)
            transition.endTransitionAnim();
    }

    public void setBasePanel(GameObject basePanel)
    {
        // Restarts the stack with basePanel shown without a tween; the pending first panel is used
        // once and then cleared.
        panelList = new List<GameObject>() { basePanel };
        basePanel.setVisible();
        panelIndex = 0;
        if (screenFirstPanel != null)
        {
            goToPanel(screenFirstPanel);
            screenFirstPanel = null;
        }
    }

    public void setNewBasePanel(GameObject basePanel, System.Action endAction = null)
    {
        System.Action endAnim = () =>
        {
            panelList = new List<GameObject>() { basePanel };
            panelIndex = 0;
            if (basePanel != null)
                basePanel.playTween(true);
            if (endAction != null)
                endAction();
        };
        // A null top entry has nothing to hide, so the new base is installed at once.
        if (panelList[panelIndex] == null)
            endAnim();
        else
        {
            setTouchInput(false);
            panelList[panelIndex].playTween(false, (a) =>
            {
                setTouchInput(true);
                panelList[panelIndex].SetActive(false);
                endAnim();
            });
        }
    }

    public void endTransition()
    {
        transitionActive = false;
        MobileManager.Instance.rateThisApp();
    }

    public void goToPanel(GameObject panel)
    {
        System.Action endAnim = () =>
        {
            panelList.Add(panel);
            panelIndex++;
            panel.playTween(true);
        };

        if (panelList[panelIndex] == null)
            endAnim();
        else if (panel != panelList[panelIndex])
        {
            setTouchInput(false);
            panelList[panelIndex].playTween(false, (a) =>
            {
                setTouchInput(true);
                panelList[panelIndex].SetActive(false);
                endAnim();
            });
        }
    }

    public void backToPanel()
    {

        setTouchInput(false);
        panelList[panelIndex].playTween(false, (a) =>
        {

            setTouchInput(true);
            panelList[panelIndex].SetActive(false);
            // For example, the stack [base, A, B] at index 2 becomes [base, A] at index 1, and A
            // tweens back in.
            panelList.RemoveAt(panelIndex);
            panelIndex--;
            if (panelList[panelIndex] != null)
                panelList[panelIndex].playTween(true);
        });


    }

    public void backToStart()
    {

        setTouchInput(false);
        panelList[panelIndex].playTween(false, (a) =>
        {

            setTouchInput(true);
            panelList[panelIndex].SetActive(false);
            // Removes every entry above the base: with index 3, RemoveRange(1, 3) drops entries 1
            // to 3.
            panelList.RemoveRange(1, panelIndex);
            panelIndex = 0;
            if (panelList[panelIndex] != null)
                panelList[panelIndex].playTween(true);
        });


    }

    public bool isPanelActive(GameObject panel)
    {
        return panelList[panelIndex] == panel;

    }

}
