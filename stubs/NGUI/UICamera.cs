// Stand-in for NGUI's UICamera: touches reach the UI through it, and only while the UICamera on a
// camera that draws the touched object's layer is active and enabled. Click/Press/Drag/Hover are
// how the example program touches the screen.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;          // screen position
        public GameObject pressed;   // what it holds down, if anything
    }
    public delegate void OnScreenResize();

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static OnScreenResize onScreenResize;   // run when the screen size changes, which it never does here

    // The active, enabled UICamera whose camera draws go's layer, for an object active in the scene.
    static Camera CameraFor(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return null;
        foreach (GameObject root in Engine.Roots())
            foreach (UICamera u in root.GetComponentsInChildren<UICamera>(false))
            {
                Camera c = u.GetComponent<Camera>();
                if (u.enabled && c != null && (c.cullingMask & (1 << go.layer)) != 0) return c;
            }
        return null;
    }

    static void Send(GameObject go, string message, params object[] args)
    {
        foreach (Component c in go.GetComponents<Component>())
            if (c != null) Engine.SendMessageTo(c, message, args);
    }

    // OnPress(true), OnPress(false) and OnClick on go's components.
    public static bool Click(GameObject go)
    {
        Camera cam = CameraFor(go);
        if (cam == null) return false;
        Touch(go, cam, true);
        Touch(go, cam, false);
        Send(go, "OnClick");
        return true;
    }

    // A press puts the touch on go's place on the screen; a release lets go of it.
    public static bool Press(GameObject go, bool down)
    {
        Camera cam = CameraFor(go);
        if (cam == null) return false;
        Touch(go, cam, down);
        return true;
    }

    static void Touch(GameObject go, Camera cam, bool down)
    {
        if (down)
        {
            currentTouch.pressed = go;
            currentTouch.pos = cam.WorldToScreenPoint(go.transform.position);
        }
        else if (currentTouch.pressed == go) currentTouch.pressed = null;
        Send(go, "OnPress", down);
    }

    // Moves the touch while something is held down, and sends OnDrag(delta) to it.
    public static bool Drag(float dx, float dy)
    {
        if (currentTouch.pressed == null) return false;
        currentTouch.pos += new Vector2(dx, dy);
        Send(currentTouch.pressed, "OnDrag", new Vector2(dx, dy));
        return true;
    }

    // Sets hoveredObject (null: nothing is hovered).
    public static bool Hover(GameObject go)
    {
        if (go != null && CameraFor(go) == null) return false;
        hoveredObject = go;
        return true;
    }
}
