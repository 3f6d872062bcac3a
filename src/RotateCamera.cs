/*
 * Orbits cam around this pivot: dX turns the pivot about Y, dY moves the camera vertically within
 * camYLimit, and the camera is then aimed back at the pivot.
 */
using UnityEngine;

/// <summary>
/// Rotates the camera around this object
/// </summary>
public class RotateCamera : MonoBehaviour
{
    public Transform cam;
    public Vector2 camYLimit;
    void Start()
    {
        cam.LookAt(transform.position);
    }

    public void move(float dX, float dY)
    {
        transform.shiftEulerY(dX);
        cam.shiftPositionY(-dY);
        // camYLimit.x is the lower bound and camYLimit.y the upper one.
        cam.localPosition = new Vector3(cam.localPosition.x, Mathf.Clamp(cam.localPosition.y, camYLimit.x, camYLimit.y), cam.localPosition.z);
        cam.LookAt(transform.position);
    }
}
