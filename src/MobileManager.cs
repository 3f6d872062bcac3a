/*
 * Persistent singleton offering native message, dialog, rate-prompt and preloader calls, with
 * optional Action callbacks and default button texts. As written, each of these methods returns
 * without doing anything and without invoking its callbacks.
 */
using UnityEngine;
using System;

public class MobileManager : CustomUnitySingletonPersistent<MobileManager>
{
    internal int transitionsForRate = 0;
    private const int NumberTransitionsForRate = 15;

    internal bool initialized = false;


    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void nativeMessage(string title, string message, Action onClose = null, string ok = "Ok")
    {

    }

    public void nativeDialog(string title, string message, Action onClose = null, Action onClickNo = null, Action onClickYes = null, string textNo = "No", string textYes = "Yes")
    {

    }

    private void showRatePopUp(string title, string message, string url, Action onComplete = null, Action onRated = null, Action onRemind = null, Action onDeclined = null)
    {

    }

    public void rateThisApp()
    {

    }

    public void showPreloader(string title = "Loading", string message = "Wait 2 seconds please")
    {

    }

    public void hidePreloader()
    {

    }
}
