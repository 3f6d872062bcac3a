using UnityEngine;

/// <summary>
/// In edit mode Update keeps running, so the scale follows the Game view while editing.
/// </summary>
[ExecuteInEditMode]
public class ScaleStretch : MonoBehaviour 
{
	public enum ScaleStyle{
		both,
		scaleOnX,
		scaleOnY,
		
	}
	//The root UI element, we need this to get pixel size
	public UIRoot mRoot;
	
	//The current active camera to test for width changes
	public UnityEngine.Camera mCamera;
	
	//Flag to work on only either height or width.  (Width seems correct)
	public ScaleStyle scaleStyle;
	
	//The base size for this Panel
	public Vector2 panelRect;
	
	//The size for our current camera
	public Vector2 cameraRect;
	
	//You can set a min camera size if you want to prevent object going above this with some BIG resolutions
	public Vector2 minCameraRect;

	//You can set a max camera size if you want to prevent object going below this size
	public Vector2 maxCameraRect;

	//Flag to continue to update on every update call or not
	public bool runOnlyOnce;
	
	/// <summary>
	/// Resize events before Start are ignored, since camera and root may not be found yet.
	/// </summary>
	private bool mStarted = false;

	void Awake()
	{
		// This is a static event, so the OnDestroy removal is needed to drop the handler.
		UICamera.onScreenResize += ScreenSizeChanged;
	}

	void OnDestroy()
	{
		UICamera.onScreenResize -= ScreenSizeChanged;
	}

	void ScreenSizeChanged()
	{
		if(mStarted && runOnlyOnce) {
			// Update runs only while enabled, and a run-once stretch disables itself after it.
			enabled = true;
			Update();
		}
	}

	void Start()
	{
		// Locate the camera object for this element's parent panel
		mCamera = mCamera ?? NGUITools.FindCameraForLayer(gameObject.layer);

		// Locate the root object so we can get the pixel width/height of the camera
		mRoot = mRoot ?? NGUITools.FindInParents<UIRoot>(gameObject);
		
		Update();
		mStarted = true;

	}
	
	void Update () 
	{
		//Verify we are enabled
		if (!enabled || panelRect.x == 0 || panelRect.y == 0)
			return;
		
		//Grab the current size for our active camera viewpoint
		cameraRect = new Vector2(mCamera.pixelRect.width, mCamera.pixelRect.height);
		
		//Clamp the size if we have set a max clamp on this panel.
		Vector2 referenceCameraRect = new Vector2()
		{
			x = maxCameraRect.x > 0 ? Mathf.Min(maxCameraRect.x, cameraRect.x) : cameraRect.x,
			y = maxCameraRect.y > 0 ? Mathf.Min(maxCameraRect.y, cameraRect.y) : cameraRect.y
		};

		//Check various aspect ratios for our panel
		float referenceRatio = referenceCameraRect.x / referenceCameraRect.y;
		// Safe to divide because the guard above returns on a zero panel size.
		float baseRatio = panelRect.x / panelRect.y;
		
		//Default scale direction
		float scale = 0f;
		
		//Check which ratio is smaller, if the camera is smaller, use it to scale to.
		//Else the base panel's x size is still smaller so use it to scale our items.
		switch(scaleStyle)
		{
			case ScaleStyle.both:
				// For example, panel 1024x768 (1.33) on camera 1920x1080 (1.78) gives the x
				// branch: 1920/1024 = 1.875.
				scale = baseRatio < referenceRatio ? referenceCameraRect.x / panelRect.x : referenceCameraRect.y / panelRect.y; 
			break;
			case ScaleStyle.scaleOnX:
				scale = referenceCameraRect.x / panelRect.x;
				break;
			case ScaleStyle.scaleOnY:
				scale = referenceCameraRect.y / panelRect.y;
				break;
		}
		
		//Check our clamping again.
		scale = minCameraRect.x > 0 ? Mathf.Min(scale, cameraRect.x / minCameraRect.x) : scale;
		// A min rect caps the scale. For example, camera height 1080 with min 1200 limits scale to
		// 0.9.
		scale = minCameraRect.y > 0 ? Mathf.Min(scale, cameraRect.y / minCameraRect.y) : scale;

		//Set our new scale for our position for this game object.
		scale = scale * mRoot.activeHeight / cameraRect.y;
		
		// The scale was converted from pixels to root units just above. For example, activeHeight
		// 720 on a 1080 px camera multiplies by 0.667.
		transform.localScale = new Vector3(scale, scale, scale);
		
		// Only in play mode, so edit mode keeps stretching.
		if (runOnlyOnce && Application.isPlaying)
			enabled = false;
	}
}
