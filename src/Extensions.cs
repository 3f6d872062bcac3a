/*
 * Extension helpers for Unity transforms, NGUI tweeners and option dictionaries. The transform
 * helpers replace or offset one axis of world position, local position or Euler angles and keep
 * the other two. The tween helpers activate a GameObject, play its UITweeners, optionally filtered
 * by tweenGroup, and attach a one-shot completion callback. One family takes typed parameters; the
 * other reads its options from a string-keyed dictionary through getProp.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//modyfikacje transformacji
public static class Extensions
{
    //pojedyncze wspó³rzêdne (przypisywanie)
    public static void setPositionX(this Transform t, float newX)
    { t.position = new Vector3(newX, t.position.y, t.position.z); }

    public static void setPositionY(this Transform t, float newY)
    { t.position = new Vector3(t.position.x, newY, t.position.z); }

    public static void setPositionZ(this Transform t, float newZ)
    { t.position = new Vector3(t.position.x, t.position.y, newZ); }

    public static void setLocalPositionX(this Transform t, float newX)
    { t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z); }

    public static void setLocalPositionY(this Transform t, float newY)
    { t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z); }

    public static void setLocalPositionZ(this Transform t, float newZ)
    { t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ); }


    //pojedyncze wspó³rzêdne (przesuwanie)
    public static void shiftPositionX(this Transform t, float offsetX)
    { t.position = new Vector3(t.position.x + offsetX, t.position.y, t.position.z); }

    public static void shiftPositionY(this Transform t, float offsetY)
    { t.position = new Vector3(t.position.x, t.position.y + offsetY, t.position.z); }

    public static void shiftPositionZ(this Transform t, float offsetZ)
    { t.position = new Vector3(t.position.x, t.position.y, t.position.z + offsetZ); }


    //pojedyncze obroty (przypisywanie)
    public static void setEulerX(this Transform t, float newX)
    { t.eulerAngles = new Vector3(newX, t.eulerAngles.y, t.eulerAngles.z); }

    public static void setEulerY(this Transform t, float newY)
    { t.eulerAngles = new Vector3(t.eulerAngles.x, newY, t.eulerAngles.z); }

    public static void setEulerZ(this Transform t, float newZ)
    { t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, newZ); }


    //pojedyncze obroty (przesuwanie)
    public static void shiftEulerX(this Transform t, float offset)
    { t.eulerAngles = new Vector3(t.eulerAngles.x + offset, t.eulerAngles.y, t.eulerAngles.z); }

    public static void shiftEulerY(this Transform t, float offset)
    { t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y + offset, t.eulerAngles.z); }

    public static void shiftEulerZ(this Transform t, float offset)
    { t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, t.eulerAngles.z + offset); }

    /// <summary>
    /// Collects T from each direct child and its descendants but not from obj itself; the default
    /// GetComponentsInChildren skips inactive objects.
    /// </summary>
    public static T[] GetCompNoRoot<T>(this GameObject obj) where T : Component
    {
        List<T> ar = new List<T>();
        foreach (Transform child in obj.transform)
        {
            T[] t = child.GetComponentsInChildren<T>();
            if (t != null)
                foreach (T t1 in t)
                    ar.Add(t1);
        }
        return ar.ToArray();
    }

    //aktywacja g³ównej tweena i czekanie na zakoñczenie animacji
    public static void mPlay(this UITweener tween, bool forward = true, Action<GameObject> endCallback = null,
        bool reset = true, float delay = -1, bool clearActions = true)
    {
        // The delay override lasts for one play, because the finish handler puts back the delay
        // saved here. reset starts forward play from factor 0 and backward play from 1;
        // clearActions drops earlier onFinished handlers before the one-shot handler is added.
        Action<GameObject> endCallbackSaved = endCallback;
        float savedDelay = tween.delay;
        if (delay >= 0) tween.delay = delay;

        if (reset) tween.tweenFactor = forward ? 0 : 1;

        tween.Play(forward);

        if (clearActions) tween.onFinished.Clear();

        EventDelegate.Add(tween.onFinished, delegate ()
        {
            if (endCallbackSaved != null) endCallbackSaved(tween.gameObject);
            tween.delay = savedDelay;
        }, true);
    }

    public static void mPlay(this UITweener tween, Dictionary<string, object> props)
    {
        bool forward = props.getProp("forward", true);

        // With reset, the tween is played and then reset to its start before the final Play.
        if (props.getProp("reset", true))
        {
            tween.Play(forward);
            tween.ResetToBeginning();
        }

        tween.Play(forward);

        // endCallback must be stored as an EventDelegate.Callback; getProp casts it, so another
        // delegate type throws InvalidCastException.
        EventDelegate.Callback callback = props.getProp<EventDelegate.Callback>("endCallback", null);
        if (callback != null)
        {
            EventDelegate.Add(tween.onFinished, callback, true);
        }
    }

    public static void setVisible(this GameObject gObject)
    {
        // Alpha is forced to 1 on a UIWidget or UIPanel, whichever is present, so an object left
        // faded shows fully.
        gObject.SetActive(true);
        if (gObject.GetComponent<UIWidget>() != null)
        {
            gObject.GetComponent<UIWidget>().alpha = 1;
        }
        if (gObject.GetComponent<UIPanel>() != null)
        {
            gObject.GetComponent<UIPanel>().alpha = 1;
        }
    }

    public static void setVisibleTween(this GameObject gObject, bool value)
    {
        UITweener tween = gObject.GetComponent<UITweener>();
        if (value)
        {
            // Showing restarts the first tweener forward only when the object is inactive or is
            // being hidden; removing the delegates first keeps the pending hide callback from
            // deactivating it.
            if (!gObject.activeSelf || tween.enabled && tween.direction == AnimationOrTween.Direction.Reverse)
            {
                tween.RemoveAllDelegates();
                playTween(gObject, true, null, false);
            }
        }
        else
        {
            if (gObject.activeSelf)
            {
                // Hiding plays the tween backwards and deactivates the object when it ends; a hide
                // already running in reverse is left alone.
                if (tween.enabled && tween.direction == AnimationOrTween.Direction.Forward || !tween.enabled)
                {
                    playTween(gObject, false, delegate (GameObject obj)
                    {
                        gObject.SetActive(false);
                    }, false);
                }
            }
        }
    }

    public static void RemoveAllDelegates(this UITweener tweener)
    {
        // Every finish handler is dropped, so no earlier callback fires when this tweener next
        // finishes.
        if (tweener.onFinished.Count > 0) tweener.RemoveOnFinished(tweener.onFinished[0]);
        tweener.onFinished = new List<EventDelegate>();
    }

    /// <summary>
    /// Funkcja acknó³a gameobiekt jeœli blade = true a pojdyñczy tween jeœli jest dostêpny
    /// 
    /// Wa¿ny parametr endCallback nie uleg³ zmianie wiêc zostaje na pierwszym miejscu w parametrach, poni¿ej 
    /// znajduj¹ siê nowe parametry
    /// 
    ///  bool reset = true,
    ///  int tweenIndex = -1,
    ///  float delay = -1
    /// </summary>
    public static void setActiveTween(this GameObject gObject, bool active, bool forward = true,
        Action<GameObject> callback = null, bool reset = true, int tweenIndex = -1, float delay = -1)
    {
        if (active)
        {
            playTween(gObject, forward, callback, reset, tweenIndex, delay);
        }
        else
        {
            // Deactivation is immediate: no tween plays and callback is not called.
            gObject.SetActive(false);
        }
    }

    /// <summary>
    /// Funkcja wywo³uje tweeny istniej¹ce na gameObiekcie
    /// 
    /// Wa¿ny parametr endCallback nie uleg³ zmianie wiêc zostaje na pierwszym miejscu w parametrach, poni¿ej 
    /// znajduj¹ siê nowe parametry
    /// 
    /// bool reset = true, 
    /// int tweenIndex = -1,
    /// float delay = -1
    /// 
    /// </summary>
    /// <param name="forward">strona w któr¹ ma zostaæ odtworzony tween</param>
    /// <param name="callback">Metoda któr¹ wywo³amy na koniec animacji</param>
    public static void playTween(this GameObject gObject, bool forward = true, Action<GameObject> callback = null,
        bool reset = true, int tweenIndex = -1, float delay = -1)
    {
        gObject.SetActive(true);

        UITweener[] tween = gObject.GetComponents<UITweener>();

        if (tween != null && tween.Length > 0)
        {
            for (int i = 0, length = tween.Length; i < length; i++)
            {

                // A tweenIndex of -1 plays every tweener; otherwise only those whose tweenGroup
                // matches play, and if none match the callback never runs.
                if (tweenIndex == -1 || tween[i].tweenGroup == tweenIndex)
                {
                    tween[i].mPlay(forward, callback, reset, delay);
                    // Only the first matching tweener receives the callback, so it fires once per
                    // playTween call.
                    callback = null;
                }
            }
        }
        else
        {
            //nie ma tweenów
            if (callback != null) callback(gObject);
        }
    }

    public static void playTween(this GameObject gObject, Dictionary<string, object> props)
    {
        gObject.SetActive(true);

        UITweener[] tween = gObject.GetComponents<UITweener>();
        int indexTween = props.getProp<int>("indexTween", -1);

        if (tween != null && tween.Length > 0)
        {
            foreach (UITweener t in tween)
            {
                if (indexTween == -1 || t.tweenGroup == indexTween)
                {
                    t.mPlay(props);

                    // Removing endCallback after the first match keeps later tweeners from
                    // repeating it, and this also changes the caller's dictionary.
                    if (props.ContainsKey("endCallback"))
                        props.Remove("endCallback");
                }
            }
        }
        else
        {
            // endCallback is read as an EventDelegate.Callback, as mPlay reads it.
            EventDelegate.Callback endCallback = props.getProp<EventDelegate.Callback>("endCallback", null);
            if (endCallback != null)
                endCallback();
        }

        // The first tweener is played again with the same props after the loop, when it is in the
        // chosen group.
        if (gObject.GetComponent<UITweener>() != null && (indexTween == -1 || gObject.GetComponent<UITweener>().tweenGroup == indexTween))
            mPlay(gObject.GetComponent<UITweener>(), props);
    }

    /// <summary>
    /// Pobiera Propert z obiektu, je¿eli nie istnieje zwraca wartoœæ domyœln¹  (defaultObject)
    /// </summary>
    public static T getProp<T>(this Dictionary<string, object> target, string prop, T defaultObject = default(T))
    {
        // A present key is cast to T, so a wrong type throws InvalidCastException and a null
        // stored under a value-type T throws NullReferenceException; a missing key returns
        // defaultObject, so getProp("reset", true) on an empty dictionary gives true.
        return target.ContainsKey(prop) ? (T)target[prop] : defaultObject;
    }
}
