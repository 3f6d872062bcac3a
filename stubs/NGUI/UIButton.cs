// Stand-in for NGUI's UIButton, UIToggle, UIProgressBar and UISlider.
using System;
using System.Collections.Generic;
using UnityEngine;

// A click runs its onClick delegates.
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] string mNormalSprite;

    // The sprite shown while the button is at rest; setting it shows it on the object's UISprite.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

// A click turns it on and the others of its group off, or flips it when it has no group (0).
// A change of value runs onChange once the toggle has started; before that it only sets its state.
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> all = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mValue;
    [NonSerialized] bool mStarted;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (value == mValue) return;
            if (value && group != 0)
                foreach (UIToggle t in all.ToArray())
                    if (t != this && t.group == group) t.value = false;
            mValue = value;
            if (mStarted) EventDelegate.Execute(onChange);
        }
    }

    void Awake() { all.Add(this); }
    void Start() { mStarted = true; }
    void OnDestroy() { all.Remove(this); }
    void OnClick() { if (enabled) value = group != 0 || !mValue; }
}

// value runs from 0 to 1; a change runs onChange once the bar has started.
public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;
    [NonSerialized] bool mStarted;

    public float value
    {
        get { return mValue; }
        set
        {
            value = Mathf.Clamp01(value);
            if (value == mValue) return;
            mValue = value;
            if (mStarted) EventDelegate.Execute(onChange);
        }
    }

    void Start() { mStarted = true; }
}

// A press on the slider and a drag along it set its value from the touch's place over the widget's width:
// 0 at its left edge, 1 at its right.
public class UISlider : UIProgressBar
{
    void OnPress(bool isDown) { if (isDown) follow(); }

    void OnDrag(Vector2 delta) { follow(); }

    void follow()
    {
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        Bounds b = GetComponent<UIWidget>().CalculateBounds();
        float left = cam.WorldToScreenPoint(transform.TransformPoint(b.min)).x, right = cam.WorldToScreenPoint(transform.TransformPoint(b.max)).x;
        value = (UICamera.currentTouch.pos.x - left) / (right - left);
    }
}
