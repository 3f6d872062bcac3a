/*
 * Turns an on-screen wheel by dragging. While pressed, the wheel's z rotation follows the angle of
 * the touch around the wheel's screen centre, clamped to plus or minus 180 degrees, and after
 * release it eases back toward zero. The value property reports the rotation as a negated fraction
 * of that limit, and returns 0 whenever the wheel is not pressed.
 */
using UnityEngine;

public class SteeringWheelScript : MonoBehaviour
{
    internal Camera uiCamera;
    internal bool isPressed;
    private float angleDelta;
    private float zRotValue;
    private UICamera.MouseOrTouch currentTouch;
    private const float MAX_ROTATION = 180;

    public float value
    {
        // For example, a zRotValue of 90 gives -0.5, and -180 gives 1.
        get { return isPressed ? -zRotValue / MAX_ROTATION : 0; }
    }

    private void Start()
    {
        if (this.uiCamera == null)
        {
            this.uiCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
        }
    }

    private void OnEnable()
    {
        // Clears any press left set from before the object was disabled.
        isPressed = false;
    }

    private void OnDisable()
    {
        isPressed = false;
    }

    private void Update()
    {
        if (isPressed)
        {
            // angleDelta holds the offset between the wheel and the finger from press time, so the
            // wheel does not jump to the finger's angle.
            zRotValue += UtilParking.ShortAngleDifDeg(angleDelta + CurrentTouchAngle, zRotValue);

            if (zRotValue < -MAX_ROTATION)
            {
                // At the limit, the offset is re-based on the current angle, so moving back inward
                // turns the wheel straight away instead of first undoing the overshoot.
                angleDelta = this.transform.eulerAngles.z - CurrentTouchAngle;
                zRotValue = -MAX_ROTATION;
                
            }
            else if (zRotValue > MAX_ROTATION)
            {
                angleDelta = this.transform.eulerAngles.z - CurrentTouchAngle;
                zRotValue = MAX_ROTATION;
            }
        }
        else
        {
            // Keeps 88% of the rotation each frame, for example 100, then 88, then about 77.4, so
            // the return speed depends on frame rate.
            zRotValue *= 0.88f;
        }

        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, zRotValue);
    }

    private void OnPress(bool isDown)
    {
        isPressed = isDown;
        if (isDown)
        {
            currentTouch = UICamera.currentTouch;
            angleDelta = this.transform.eulerAngles.z - CurrentTouchAngle;
        }
    }

    private float CurrentTouchAngle {
        get
        {
            Vector3 posMiddle = this.uiCamera.WorldToScreenPoint(this.transform.position);
            // Atan2 gives degrees from -180 to 180; any fixed offset in the chosen direction
            // cancels out through angleDelta.
            return Mathf.Rad2Deg * (Mathf.Atan2(posMiddle.y - currentTouch.pos.y, posMiddle.x - currentTouch.pos.x));
        }
    }
}
