/*
 * Switches the view between a free camera and a locked camera, blending through a third animation
 * camera. Setting type records the target camera in currentCamera. Leaving the undefined state
 * snaps straight to the target; any other change copies the outgoing camera's pose into animCamera
 * and the start fields, hides the outgoing camera and stamps startTime. FixedUpdate then moves
 * animCamera toward the target over one second, shaped by cameraAnim, and hands over to the target
 * camera when done. isAnimating, startTime, startPosition and startRotation are the state shared
 * between the setter and FixedUpdate.
 */
using UnityEngine;

public class CameraManager : CustomUnitySingleton<CameraManager>
{
    public enum GameCameraType
    {
        undefined = 0,
        free,
        locked
    }

    public TouchLookCam touchLookCam;
    public AutoCam autoCam;
    public Transform freeCamera;
    public Transform lockCamera;
    public Camera currentCamera;
    public Transform animCamera;
    internal bool isAnimating = false;
    private GameCameraType _type;
    private float startTime;

    public float originalDist = 21;

    /// <summary>
    /// Maps the elapsed fraction of the one-second blend to interpolation progress; the default is
    /// a straight line from 0 to 1.
    /// </summary>
    public AnimationCurve cameraAnim = AnimationCurve.Linear(0, 0, 1, 1);

    private Vector3 startPosition = Vector3.zero;
    private Quaternion startRotation = Quaternion.identity;

    public GameCameraType type
    {
        get
        {
            return _type;
        }
        set
        {
            if (_type != value)
            {
                // Any value other than free, undefined included, resolves to the locked camera
                // here.
                currentCamera = (value == GameCameraType.free ? freeCamera : lockCamera).GetComponent<Camera>();
                switch (_type)
                {
                    case GameCameraType.undefined:

                        // The first assignment out of undefined skips the blend and activates the
                        // target camera at once.
                        switch (value)
                        {
                            case GameCameraType.free:
                                cameraAnimationEnd1();
                                break;
                            case GameCameraType.locked:
                                cameraAnimationEnd2();
                                break;
         
                        }
                     
                        
                        break;
                    default:
                        switch (value)
                        {
                            case GameCameraType.free:
                                // The pose is stored both on animCamera and in the start fields,
                                // because FixedUpdate lerps from this fixed start toward the
                                // target's live pose.
                                isAnimating = true;
                                animCamera.gameObject.SetActive(true);
                                animCamera.position = lockCamera.position;
                                startPosition = lockCamera.position;
                                animCamera.rotation = lockCamera.rotation;
                                startRotation = lockCamera.rotation;
                                lockCamera.gameObject.SetActive(false);
                                startTime = Time.time;
                                break;
                            case GameCameraType.locked:
                                isAnimating = true;
                                animCamera.gameObject.SetActive(true);
                                animCamera.transform.position = freeCamera.position;
                                startPosition = freeCamera.position;
                                animCamera.transform.rotation = freeCamera.rotation;
                                startRotation = freeCamera.rotation;
                                freeCamera.gameObject.SetActive(false);
                                startTime = Time.time;
                                break;

                        }

                       
                        break;
                }

                _type = value;
            }
        }
    }

    protected override void CustomAwake()
    {

    }

    void FixedUpdate()
    {
        if (isAnimating)
        {
            // Elapsed seconds over a one-second duration: 0.25 s after the switch gives i = 0.25,
            // which the default linear curve turns into a quarter of the way.
            float i = (Time.time - startTime) / 1f;

            animCamera.position = Vector3.Lerp(startPosition, currentCamera.transform.position, cameraAnim.Evaluate(i));
            animCamera.rotation = Quaternion.Lerp(startRotation, currentCamera.transform.rotation, cameraAnim.Evaluate(i));
            if (i >= 1)
            {
                isAnimating = false;
                // The camera that ends up active is the blend's target, currentCamera.
                if (currentCamera.transform == freeCamera)
                    cameraAnimationEnd1();
                else
                    cameraAnimationEnd2();
            }
        }
    }

    /// <summary>
    /// Leaves only the free camera active and clears isAnimating, which ends any blend in progress.
    /// </summary>
    public void cameraAnimationEnd1()
    {
        isAnimating = false;
        animCamera.gameObject.SetActive(false);
        freeCamera.gameObject.SetActive(true);
        lockCamera.gameObject.SetActive(false);
    }

    public void cameraAnimationEnd2()
    {
        isAnimating = false;
        animCamera.gameObject.SetActive(false);
        freeCamera.gameObject.SetActive(false);
        lockCamera.gameObject.SetActive(true);
    }

    public void zoomIn(){

    }

    public void zoomOut(){

    }
}
