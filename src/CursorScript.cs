/*
 * Swaps the desktop cursor between a pointer and a hover texture, depending on whether NGUI's
 * hovered object has both a UIButton and a UISprite. Update polls this every frame, and setCursor
 * calls Cursor.SetCursor only when the state stored in isHovering changes. Mobile platforms are
 * skipped entirely.
 */
using UnityEngine;

public class CursorScript : CustomUnitySingletonPersistent<CursorScript>
{
    public Texture2D PointerCursor;
    public Texture2D HoverCursor;
    public CursorMode cursorMode = CursorMode.Auto;
    public Vector2 hotSpot = Vector2.zero;

    private bool isHovering;

    private void Start()
    {
        // Forces the first pointer cursor, because isHovering starts false and a plain
        // setCursor(false) would do nothing.
        if (!Application.isMobilePlatform)
            setCursor(false, true);
    }

    private void Update()
    {
        if (!Application.isMobilePlatform)
        {
            if (UICamera.hoveredObject != null)
            {
                GameObject gameObject = UICamera.hoveredObject.transform.gameObject;
                if (gameObject.GetComponent<UIButton>() && gameObject.GetComponent<UISprite>())
                    this.setCursor(true);
                else
                    this.setCursor(false);
            }
            else
            {
                this.setCursor(false);
            }
        }
    }


    private void setCursor(bool hover, bool overRide = false)
    {
        if (this.isHovering != hover || overRide)
        {
            this.isHovering = hover;
            Cursor.SetCursor(!hover ? PointerCursor : HoverCursor, hotSpot, cursorMode);
        }
    }
}
