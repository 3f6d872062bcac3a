using UnityEngine;

public class RadarArrowGroup : MonoBehaviour 
{
	public GameObject arrowGameObject;
	public bool hoverOnScreen = true;
	public float distanceAbove   = 0.3f;
	public float hoverAngle = 270.0f;
	public float offset = 36.0f;
	public float smooth = .5f;
	private UnityEngine.Camera uiCamera;
	
	//The camera to calculate world to screen point
	private UnityEngine.Camera pCamera;
	
	float xCenter;
	float yCenter;
	Vector3 targetPosition = Vector3.zero;
	Quaternion targetRotation;
	
	//The root UI element, we need this to calculate the pixel size in NGUI
	private UIRoot mRoot;
	
	void Start()
	{
		uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		pCamera = CustomUnitySingleton<CameraManager>.Instance.currentCamera;
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}

	void OnEnable()
	{
		targetPosition = Vector3.zero;
		targetRotation = Quaternion.identity;
	}

	void Update()
	{
		float currentSmooth = smooth;
		//We need to know how much to multiply the coords by
		//to turn them back to pixel values for NGUI
		float pixelSizeAdjustment = (float)mRoot.activeHeight/uiCamera.pixelHeight;
		
		//Start calculating where we are on the screen
		xCenter = uiCamera.pixelWidth/2 - offset;
		// Half the screen less the margin, used as the clamp bound. For example, a 1280 px wide
		// camera with offset 36 gives 640 - 36 = 604. pixelWidth/2 is integer division.
		yCenter = uiCamera.pixelHeight/2 - offset;

		GameObject objectToTrack = CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.gameObject;

		float targetAngleOffset = hoverAngle - 180.0f;

		//Calcuate the offset origin position
		float angle = targetAngleOffset * Mathf.Deg2Rad;

		// A direction in the camera plane at hoverAngle - 180 degrees. The default 270 gives 90
		// degrees, which is camera up, so the origin sits distanceAbove over the tracked object.
		Vector3 calculatedAngle = (pCamera.transform.right * Mathf.Cos(angle) + pCamera.transform.up * Mathf.Sin(angle)); 
		Vector3 origin = objectToTrack.transform.position + (calculatedAngle * distanceAbove);

		//Find where an object is in relation to our camera
		Vector3 screenPosition = pCamera.WorldToScreenPoint(origin);

		// Points behind the camera project mirrored, so x and y are flipped to keep the arrow on
		// the object's side.
		if (screenPosition.z < 0.0f)
		{//Invert results
			screenPosition.x *= -1;
			screenPosition.y *= -1;
		}
		
		//Convert our results to NGUI coordinates.  NGUI has center of screen as 0,0 so had to remap world point
		float nguiPositionX = screenPosition.x - (uiCamera.pixelWidth/2);
		float nguiPositionY = screenPosition.y - (uiCamera.pixelHeight/2);

		// When the target is behind the camera or outside the margin, the arrow sticks to the edge
		// rectangle and turns toward the target.
		if (screenPosition.z < 0.0f ||
		    Mathf.Abs(nguiPositionX) > xCenter ||
		    Mathf.Abs(nguiPositionY) > yCenter)
		{
			Vector2 result = new Vector2(0,0);
			// Clamp in pixels first, then scale to NGUI units. For example, activeHeight 720 on a
			// 1440 px camera gives a factor of 0.5.
			result.x = Mathf.Clamp(nguiPositionX, -xCenter, xCenter) * pixelSizeAdjustment;
			result.y = Mathf.Clamp(nguiPositionY, -yCenter, yCenter) * pixelSizeAdjustment;
			
			//Get rotation to point to our out of scene element
			float angleZ = CalculateAngle(result.x, result.y, nguiPositionX * pixelSizeAdjustment, nguiPositionY * pixelSizeAdjustment);
			targetRotation.eulerAngles = new Vector3(0,0, angleZ);
			targetPosition = new Vector3(result.x, result.y,0);
		}
		//Case for if you are hovering slightly and not pointing,
		//Probably a simple case you could use your own line trace to detect if you are near the item
		else
		{
			if (hoverOnScreen)
			{
				targetRotation.eulerAngles = new Vector3(0,0, hoverAngle);
				targetPosition = new Vector3(nguiPositionX * pixelSizeAdjustment,nguiPositionY  * pixelSizeAdjustment,0);
				// Dividing by 10 makes the position lerp ten times faster while hovering. Rotation
				// always uses smooth.
				currentSmooth = smooth/10;
			}
		}

		// An arrow still at the origin snaps straight to the target instead of easing out from the
		// centre.
		if (arrowGameObject.transform.localPosition == Vector3.zero)
		{
			arrowGameObject.transform.localRotation = targetRotation;
			arrowGameObject.transform.localPosition = targetPosition;
		}
		else
		{
			// The lerp factor is deltaTime/smooth. At 60 fps with smooth 0.5 that is about 0.033
			// per frame.
			arrowGameObject.transform.localRotation = Quaternion.Lerp(arrowGameObject.transform.localRotation, targetRotation, Time.deltaTime/smooth);
			arrowGameObject.transform.localPosition = Vector3.Lerp(arrowGameObject.transform.localPosition, targetPosition, Time.deltaTime/currentSmooth);
		}
		


	}
	
    /// <summary>
    /// Returns the direction in degrees from (x1,y1) to (x2,y2), in the range -90 to 270. For
    /// example, dx -1 and dy 1 give atan(-1) = -45, plus 180, which is 135.
    /// </summary>
    float CalculateAngle(float x1,float y1,float x2, float y2)
    {
        float diffrence_x = x2 - x1;
        float diffrence_y = y2 - y1;
        // Equal points give no direction; the arrow then points as when hovering.
        if (diffrence_x == 0 && diffrence_y == 0)
            return hoverAngle;
        // When dx is 0 and dy is not, the division gives an infinity and Atan returns plus or
        // minus 90 degrees.
        float angle_calculated = Mathf.Atan(diffrence_y / diffrence_x);
        float value = angle_calculated * (180 / Mathf.PI);

        if (diffrence_x < 0)
        {
            value += 180;
        }
        return value;
    }
}
