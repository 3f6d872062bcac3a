// Stand-in for NGUI's UIPanel, UIRoot and UIScrollView.
using UnityEngine;

public class UIPanel : UIRect
{
    // The visible area in the panel's space (lower-left corner and size); with a zero size it is the
    // whole screen in UI units, centred on the panel.
    public Rect clipRegion;
    [SerializeField] float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    internal void GetArea(out Vector2 min, out Vector2 max)
    {
        min = new Vector2(clipRegion.x, clipRegion.y);
        max = new Vector2(clipRegion.xMax, clipRegion.yMax);
        if (clipRegion.width > 0f && clipRegion.height > 0f) return;
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        float h = root != null ? root.activeHeight : Screen.height;
        max = new Vector2(h * Screen.width / Screen.height / 2f, h / 2f);
        min = -max;
    }

    // Moves target at once so that its widgets lie inside the panel's area, or cover it when they are larger.
    // Returns whether it had to move.
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Vector3 shift = FitShift(NGUIMath.CalculateRelativeWidgetBounds(transform, target, false));
        if (shift.x == 0f && shift.y == 0f) return false;
        Vector3 pos = target.localPosition;
        if (target.parent != null)
            pos += target.parent.InverseTransformPoint(transform.TransformPoint(shift)) - target.parent.InverseTransformPoint(transform.position);
        else
            pos += transform.TransformPoint(shift) - transform.position;
        target.localPosition = pos;
        return true;
    }

    // How far content with these bounds (in the panel's space) must move to lie inside the area.
    internal Vector3 FitShift(Bounds b)
    {
        Vector2 min, max;
        GetArea(out min, out max);
        return new Vector3(Fit(b.min.x, b.max.x, min.x, max.x), Fit(b.min.y, b.max.y, min.y, max.y), 0f);
    }

    static float Fit(float lo, float hi, float areaLo, float areaHi)
    {
        bool larger = hi - lo > areaHi - areaLo;
        if (larger ? lo > areaLo : lo < areaLo) return areaLo - lo;
        if (larger ? hi < areaHi : hi > areaHi) return areaHi - hi;
        return 0f;
    }
}

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 720;   // height of the screen in UI units
}

// Scrolls its content (its children) inside its panel (on its object or above it).
public class UIScrollView : MonoBehaviour
{
    public float scrollWheelFactor = 50f;   // UI units per unit of Scroll

    // A positive delta shows what lies above: the content moves down as a whole, kept within the panel.
    public void Scroll(float delta)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        Vector3 move = new Vector3(0f, -delta * scrollWheelFactor, 0f);
        if (panel != null)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, transform, false);
            Vector3 shift = panel.transform.InverseTransformPoint(transform.TransformPoint(move)) - panel.transform.InverseTransformPoint(transform.position);
            b.center += shift;
            shift += panel.FitShift(b);
            move = transform.InverseTransformPoint(panel.transform.TransformPoint(shift)) - transform.InverseTransformPoint(panel.transform.position);
        }
        foreach (Transform child in transform)
            child.localPosition = child.localPosition + move;
    }

    // The scroll view here has no scroll bar to update.
    public void UpdateScrollbars(bool recalculateBounds) { }
}
