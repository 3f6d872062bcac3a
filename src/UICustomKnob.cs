using UnityEngine;

public class UICustomKnob : MonoBehaviour {
	public UnityEngine.Camera uiCamera;
	//The graphical label representation for your rotatable knob control
	public UISprite knobSprite; //Your visible spinning rotatable element 
	public UISprite circularBar; //It's a fill colored circular sprite.  This bar's fill should reflect the knob rotation results
	public UnityEngine.GameObject targetObject;
	public string onValueChange;
	public bool cwRotation = true;

	private bool isPresed = false;
	private float angleDelta = 0;

	private float zRotValue = 0;
	private UICamera.MouseOrTouch currentTouch;

	/// <summary>
	/// Clockwise turns use negative angles, so the limits are 0 to -360. Counter-clockwise uses 0
	/// to 360.
	/// </summary>
	private float lowLimit;
	private float upLimit;
	private const float MAX_ROTATION = 360f;

	public float value
	{
		get
		{
			// Normalised 0 to 1. For example, clockwise at -90 gives -90 / -360 = 0.25.
			return ((zRotValue - lowLimit)/(upLimit - lowLimit));
		}
		// Inverse of the getter; the sprite shows it on the next Update.
		set {zRotValue = lowLimit + (upLimit-lowLimit)*value;}
	}
	// Use this for initialization
	void Awake ()
	{
		if (uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}

		//If circular bar, since it's a radial bar we need to set that inverse flag so the bar fill correctly
		//cw and ccw if knob rotates cw and ccw each
		if (circularBar != null)
		{
			// A clockwise knob fills the radial bar inverted so the fill follows the rotation.
			circularBar.invert = cwRotation;
		}
		
		if (cwRotation)
		{
			lowLimit = 0;
			upLimit = -MAX_ROTATION;
		}
		else
		{
			lowLimit = 0;
			upLimit = MAX_ROTATION;
		}
	}

	void Update ()
	{
		if (isPresed)
		{
			//Track the angle change and remove the last known delta to spin the shortest natural angle path.
			zRotValue += UtilParking.ShortAngleDifDeg((angleDelta+CurrentTouchAngle), zRotValue);
			
			//Clamp rotation to 360 degrees of rotation both cw and ccw
			//Update our starting angle so the clamp can work.
			if( ((zRotValue <  lowLimit) && !cwRotation) || ((zRotValue > lowLimit) && cwRotation))
			{
				// At a limit the grab offset is re-derived from the sprite, so further dragging
				// moves on from the clamp without a jump.
				angleDelta = knobSprite.transform.eulerAngles.z-CurrentTouchAngle;
				zRotValue = lowLimit;
			}
			else if ( ((zRotValue >  upLimit) && !cwRotation) || ((zRotValue < upLimit) && cwRotation))//do calculations in cw and ccw
			{
				angleDelta = knobSprite.transform.eulerAngles.z-CurrentTouchAngle;
				zRotValue = upLimit;
			}

			if(targetObject != null && !string.IsNullOrEmpty(onValueChange))
				targetObject.SendMessage(onValueChange, this, SendMessageOptions.RequireReceiver);
		}
		
		//Update our spinning element
		knobSprite.transform.eulerAngles = new Vector3(knobSprite.transform.eulerAngles.x,knobSprite.transform.eulerAngles.y,zRotValue);
		
		//Update our circular bar
		if (circularBar != null)
		{
			circularBar.fillAmount = value;
		}
	}

	//Track when we are being touched on the knob and store our delta
	//If pointing at different locations on the knob, store our initial offset
	void OnPress (bool isDown)
	{
		isPresed = isDown;

		if (isDown)
		{
			// Current touch (finger, mouse, joystick)
			currentTouch = UICamera.currentTouch;
			
			// First raycast
			angleDelta = knobSprite.transform.eulerAngles.z-CurrentTouchAngle;
		}
	}
	
	//Although similar to NGUI's arc rotator using arctan, this calculation tracks the angles of the pointer on demand
	//Unlike the NGUI version that stores those touches and calculates the change over the last duration
	//Since we can have multiple UI elements on screen like a knob and joystick, joystick works with continous deltas
	//But to track the angles change of a single finger pointing we deal with single degree parts
	
	//Get the angle we are pointing at the knob now
	private float CurrentTouchAngle
	{
		get
		{
			Vector3 objScreenPosition = uiCamera.WorldToScreenPoint(knobSprite.transform.position);
			// Direction from the touch to the knob centre in degrees, from -180 to 180.
			return Mathf.Rad2Deg * Mathf.Atan2(objScreenPosition.y - currentTouch.pos.y,
			                                   objScreenPosition.x - currentTouch.pos.x);
		}
	}
}
