// Stand-in for NGUI's UITable: lays its children out in a grid of columns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }
    public delegate void OnReposition();

    public int columns;                          // cells per row; 0 puts them all in one row
    public Direction direction = Direction.Down; // the way rows follow each other
    public Vector2 padding;                      // gap between cells
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;          // the point of the laid-out table at its origin
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;  // where a cell's content sits in its cell
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public OnReposition onReposition;
    [NonSerialized] protected bool mInitDone, mReposition;
    [NonSerialized] protected UIPanel mPanel;

    protected virtual void Init()
    {
        mInitDone = true;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    void Start() { Init(); Reposition(); }
    void OnEnable() { mReposition = true; }   // children may have changed while it was off
    void Update() { if (mReposition) Reposition(); }

    // The children sorted by name; inactive ones are left out with hideInactive.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    // Each column is as wide as its widest cell and each row as tall as its tallest one.
    public virtual void Reposition()
    {
        if (!mInitDone) Init();
        mReposition = false;
        List<Transform> cells = GetChildList();
        int n = cells.Count, cols = columns > 0 ? Math.Min(columns, n) : n;
        if (n > 0)
        {
            Bounds[] bounds = new Bounds[n];
            float[] colW = new float[cols], rowH = new float[(n + cols - 1) / cols];
            for (int i = 0; i < n; i++)
            {
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(cells[i], !hideInactive);
                Vector3 lo = Vector3.Scale(b.min, cells[i].localScale), hi = Vector3.Scale(b.max, cells[i].localScale);
                bounds[i] = b = new Bounds((lo + hi) * 0.5f, hi - lo);
                colW[i % cols] = Mathf.Max(colW[i % cols], b.size.x);
                rowH[i / cols] = Mathf.Max(rowH[i / cols], b.size.y);
            }
            Vector2 align = NGUIMath.GetPivotOffset(cellAlignment);
            float x = 0f, y = 0f;
            for (int i = 0; i < n; i++)
            {
                int c = i % cols, r = i / cols;
                Bounds b = bounds[i];
                Vector3 pos = cells[i].localPosition;
                pos.x = x + align.x * (colW[c] - b.size.x) - b.min.x;
                float below = align.y * (rowH[r] - b.size.y);   // space under the cell's content
                pos.y = direction == Direction.Down ? -y - rowH[r] + below - b.min.y : y + below - b.min.y;
                cells[i].localPosition = pos;
                x += colW[c] + padding.x;
                if (c == cols - 1) { x = 0f; y += rowH[r] + padding.y; }
            }
            // Shift everything so that the table's pivot point lands on its origin; children with a
            // SpringPosition have their target moved instead.
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform, !hideInactive);
            Vector3 shift = new Vector3(all.min.x + po.x * all.size.x, all.min.y + po.y * all.size.y, 0f);
            foreach (Transform t in transform)
            {
                SpringPosition sp = t.GetComponent<SpringPosition>();
                if (sp != null) sp.target -= shift;
                else t.localPosition -= shift;
            }
        }
        if (keepWithinPanel && mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(transform, true);
            UIScrollView sv = mPanel.GetComponent<UIScrollView>();
            if (sv != null) sv.UpdateScrollbars(true);
        }
        if (onReposition != null) onReposition();
    }
}
