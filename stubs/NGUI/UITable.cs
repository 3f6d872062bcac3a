// Stand-in for NGUI's UITable: the settings and children of a table laid out in a grid of columns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down }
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

    // Lays the cells out; CustomTable, the only table the game places, does its own layout.
    public virtual void Reposition() { }
}
