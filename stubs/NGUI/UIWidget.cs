// Stand-in for NGUI's widgets: UIRect (with AnchorPoint), UIWidget, UISprite, UIAtlas, UISpriteData and UILabel.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft }
    public delegate void OnDimensionsChanged();

    public Color color = Color.white;
    public OnDimensionsChanged onChange;   // run once the widget's size has changed (see UpdateAnchors)
    [SerializeField] int mWidth = 100, mHeight = 100;
    bool mChanged;

    public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }
    public int width { get { return mWidth; } set { Resize(value, mHeight); } }
    public int height { get { return mHeight; } set { Resize(mWidth, value); } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    void Resize(int w, int h)
    {
        w = Mathf.Max(w, 0); h = Mathf.Max(h, 0);
        if (w == mWidth && h == mHeight) return;
        mWidth = w; mHeight = h; mChanged = true;
    }

    // The widget's rectangle in its own space, centred on its object (its pivot is the centre).
    public Bounds CalculateBounds()
    {
        return new Bounds(Vector3.zero, new Vector3(mWidth, mHeight, 0f));
    }

    // Brings the widget's layout up to date at once: a size change made since the last update is
    // reported through onChange (otherwise this happens in the widget's next Update).
    public void UpdateAnchors()
    {
        if (!mChanged) return;
        mChanged = false;
        if (onChange != null) onChange();
    }

    void Update() { UpdateAnchors(); }
}

[Serializable]
public class UISpriteData
{
    public string name;
    public int width, height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public bool invert;
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    // Gives the widget the size of its sprite in the atlas.
    public void MakePixelPerfect()
    {
        if (atlas == null) return;
        UISpriteData data = atlas.spriteList.Find(s => s.name == spriteName);
        if (data == null) return;
        width = data.width;
        height = data.height;
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}
