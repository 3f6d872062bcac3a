/*
 * Plays a transition overlay. startTransition shows the object, tweens in the backdrop and then
 * the title, and invokes the callback once both are done. endTransitionAnim tweens both out, and
 * when the backdrop finishes it tells UserInterface the transition ended and deactivates the
 * object.
 */
using System;
using UnityEngine;

public class TransitionAnim : MonoBehaviour
{
    public GameObject backGameObject;
    public GameObject titleGameObject;

    private void Start()
    {
    }

    public void startTransition(System.Action callBack)
    {
        this.gameObject.setVisible();
        this.backGameObject.playTween(true, delegate(GameObject a)
        {
            titleGameObject.playTween(true, delegate(GameObject b)
            {
                // callBack must not be null, since it is invoked without a check.
                callBack.Invoke();
            });
        });
    }

    public void endTransitionAnim()
    {
        titleGameObject.playTween(false, null);
        backGameObject.playTween(false, delegate(GameObject a)
        {
            CustomUnitySingleton<UserInterface>.Instance.endTransition();
            this.gameObject.SetActive(false);
        }, true, -1, 0.7f);
    }
}
