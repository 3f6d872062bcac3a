/*
 * Lays out NGUI table children in a grid and ties that layout to a UIWidget. RepositionFromWidget
 * measures every child's scaled bounds in one pass, can derive padding that spreads the first row
 * and column over the widget's size, places each child in a second pass, then shifts everything
 * for a pivot other than TopLeft. Reposition and the widget's onChange both go through
 * newReposition, which with updateAfterWidget off resizes the widget to the table afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CustomTable : UITable
{
    public UIWidget uiWidget;
    /// <summary>
    /// True stretches the padding so the table fills uiWidget, and changes to the widget lay the
    /// table out again; false resizes the widget to fit the table instead.
    /// </summary>
    public bool updateAfterWidget = true; //rozci¹gaæ widgeta


    /// <summary>
    /// True compares the widget size with child sizes multiplied by this transform's scale, then
    /// divides the padding back by that scale; false compares raw local sizes.
    /// </summary>
    public bool keepPaddingFromScale = true; //false = aby wielkoœæ kwadratów by³a taka sama jak w scenie

    void Start()
    {
            Init();
            Reposition();

        if (uiWidget != null && updateAfterWidget)
        {
            // Plain assignment replaces any handler already set on onChange.
            uiWidget.onChange = newReposition;
        }
    }

    protected void RepositionFromWidget(List<Transform> children)
    {
        float x = 0f;
        float y = 0f;

        // A columns value of 0 or less puts every child in one row; otherwise rows is the integer
        // quotient plus one, so 7 children in 3 columns give 3 rows, and so do 6.
        int rows = columns <= 0 ? 1 : children.Count / columns + 1;
        int maxPerLine = columns <= 0 ? children.Count : columns;

        Bounds[,] cellBounds = new Bounds[rows, maxPerLine];
        Bounds[] columnBounds = new Bounds[maxPerLine];
        Bounds[] rowBounds = new Bounds[rows];

        int cols = 0;
        int rowsCount = 0;

        float[] rowWidths = new float[rows];
        float[] columnHeights = new float[maxPerLine];
        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
            Vector3 scale = t.localScale;
      
            // Scaling min and max by the child's localScale gives the child's size as it appears
            // in the table's space.
            bounds.min = Vector3.Scale(bounds.min, scale);
            bounds.max = Vector3.Scale(bounds.max, scale);

            cellBounds[rowsCount, cols] = bounds;
            columnBounds[cols].Encapsulate(bounds);
            rowBounds[rowsCount].Encapsulate(bounds);
            rowWidths[rowsCount] += bounds.size.x;
            columnHeights[cols] += bounds.size.y;
    

            if (++cols >= columns && columns > 0)
            {
              
                cols = 0;
                rowsCount++;
            }
        }

        cols = 0;
        rowsCount = 0;
        Vector2 pivotOffset = NGUIMath.GetPivotOffset(cellAlignment);
        Bounds totalBounds = new Bounds();

        if (uiWidget != null)
        {
            totalBounds = uiWidget.CalculateBounds();
            
        }

        if (uiWidget != null && updateAfterWidget)
        {
            // The gaps between the rows that hold children: rows minus 2 when rows holds one extra
            // row, that is when the children fill their last row; with 2 full rows the spare
            // height goes into a single gap.
            float rowGaps = rows - (columns > 0 && children.Count % columns != 0 ? 1f : 2f);
            if (keepPaddingFromScale)
            {
                if (transform.localScale.x != 0)
                {
                    // Spare width is split over the gaps between columns, using the first row
                    // only: a widget 500 wide, a first row summing 200 at scale 1 and 4 columns
                    // give (500-200)/3 = 100.
                    padding.x = (totalBounds.size.x - rowWidths[0] * transform.localScale.x) / (maxPerLine - 1f) / transform.localScale.x;
                }
                if (transform.localScale.y != 0)
                {
                    padding.y = (totalBounds.size.y - columnHeights[0] * transform.localScale.y) / rowGaps / transform.localScale.y;
                }
            }
            else
            {
                padding.x = (totalBounds.size.x - rowWidths[0]) / (maxPerLine - 1);
                padding.y = (totalBounds.size.y - columnHeights[0]) / rowGaps;
            }
        }


        //elementy tabeli
        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = cellBounds[rowsCount, cols];
            Bounds cb = columnBounds[cols];
            Bounds rb = rowBounds[rowsCount];
            Vector3 pos = t.localPosition;

            // Subtracting b.min.x puts the cell's left edge at x; the Lerp then moves a narrower
            // cell right by cellAlignment, so a 40-wide cell in a 100-wide column at pivot x 0.5
            // moves 30.
            pos.x = x + b.extents.x - b.center.x;
            pos.x -= Mathf.Lerp(0f, (b.max.x - b.min.x) - (cb.max.x - cb.min.x), pivotOffset.x);

            if (direction == Direction.Down)
            {
                // Downward rows put the cell's top edge at -y; a bottom pivot (y 0) then drops a
                // shorter cell to the row's bottom, and a top pivot (y 1) leaves it in place.
                pos.y = -y - b.extents.y - b.center.y;
                pos.y += Mathf.Lerp((b.max.y - b.min.y) - (rb.max.y - rb.min.y), 0f, pivotOffset.y);
            }
            else
            {
                pos.y = y + b.extents.y - b.center.y;
                pos.y -= Mathf.Lerp(0f, (b.max.y - b.min.y) - (rb.max.y - rb.min.y), pivotOffset.y);
            }

            // Move to the next cell
            x += cb.size.x + padding.x;
            t.localPosition = pos;

            if (++cols >= columns && columns > 0)
            {
                // Carriage return
                cols = 0;
                rowsCount++;
                x = 0f;
                y += rb.size.y + padding.y;
            }
        }

        // The offset comes from the whole table's bounds after placement, and every direct child
        // is shifted, including any that GetChildList left out; SpringPosition children get their
        // target moved instead, so a running spring still settles on the shifted spot.
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            pivotOffset = NGUIMath.GetPivotOffset(pivot);

            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);

            float offsetX = Mathf.Lerp(0f, b.size.x, pivotOffset.x);
            float offsetY = Mathf.Lerp(-b.size.y, 0f, pivotOffset.y);

            Transform myTransform = transform;

            for (int i = 0; i < myTransform.childCount; ++i)
            {
                Transform t = myTransform.GetChild(i);
                SpringPosition sp = t.GetComponent<SpringPosition>();

                if (sp != null)
                {
                    sp.target.x -= offsetX;
                    sp.target.y -= offsetY;
                }
                else
                {
                    Vector3 pos = t.localPosition;
                    pos.x -= offsetX;
                    pos.y -= offsetY;
                    t.localPosition = pos;
                }
            }
        }
    }

    [ContextMenu("Execute")]
    public override void Reposition()
    {
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
        {
            Init();
        }

        if (uiWidget != null && updateAfterWidget)
        {
            uiWidget.onChange = newReposition;
        }

        newReposition();
        mReposition = false;

        Transform myTrans = transform;
        // With keepWithinPanel set, the table is pulled back inside its panel's bounds, and a
        // UIScrollView on that panel refreshes its scrollbars.
        if (keepWithinPanel && mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(myTrans, true);
            
            UIScrollView drag = mPanel.GetComponent<UIScrollView>();
            if (drag != null) drag.UpdateScrollbars(true);
        }

        if (onReposition != null)
        {
            onReposition();
        }
    }

    void newReposition()
    {
        RepositionFromWidget(GetChildList());
        if (uiWidget != null && !updateAfterWidget)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);

            // The widget takes the laid-out table's size, cut to whole units, then re-evaluates
            // its anchors.
            uiWidget.width = (int)b.size.x;
            uiWidget.height = (int)b.size.y;
            uiWidget.UpdateAnchors();
        }
    }
}
