// Stand-in for NGUI's helper classes NGUITools and NGUIMath.
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab under parent, keeping the prefab's local placement, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Transform t = go.transform, p = prefab.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = p.localPosition;
        t.localRotation = p.localRotation;
        t.localScale = p.localScale;
        go.layer = parent.layer;
        return go;
    }

    // The camera that draws the layer, one with a UICamera first.
    public static Camera FindCameraForLayer(int layer)
    {
        Camera found = null;
        foreach (GameObject root in Engine.Roots())
            foreach (Camera c in root.GetComponentsInChildren<Camera>(true))
                if ((c.cullingMask & (1 << layer)) != 0)
                {
                    if (c.GetComponent<UICamera>() != null) return c;
                    if (found == null) found = c;
                }
        return found;
    }

    // The T on go or on the nearest object above it, active or not.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
}

public static class NGUIMath
{
    // Where the pivot sits in a rectangle: x 0 left to 1 right, y 0 bottom to 1 top.
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        return new Vector2((int)pv % 3 * 0.5f, 1f - (int)pv / 3 * 0.5f);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans, false); }
    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
    {
        return CalculateRelativeWidgetBounds(trans, trans, considerInactive);
    }

    // The box around the rectangles of the widgets on content and below it, in relativeTo's space.
    // Widgets that are off or on inactive objects count only with considerInactive. With no widget
    // it is an empty box at content's origin.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        bool any = false;
        Bounds result = new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            Bounds b = w.CalculateBounds();
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = new Vector3(i % 2 == 0 ? b.min.x : b.max.x, i < 2 ? b.min.y : b.max.y, 0f);
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any) { result = new Bounds(p, Vector3.zero); any = true; }
                else result.Encapsulate(p);
            }
        }
        return result;
    }
}
