/*
 * Turns drags on this widget into rotation of the touch-look camera, with momentum after release.
 * While pressed, each physics step rotates by the finger's movement since the last step and adds
 * that movement to a speed. Once released, rotation continues from that speed, which speedDamp
 * shrinks every step.
 */
using UnityEngine;

public class PanButtonCamera : MonoBehaviour {

	public float sensitivity = 0.02f;
	public float speedDefault = 0.1f;
	
	[Range(0.0f, 1.0f)]
	public float speedDamp = 0.96f;
	public float speedMultiply = 0.03f;
	
	private bool isPresed;
	private UICamera.MouseOrTouch currentTouch;
	private Vector2 touchPosition;
	
	private float speedX;
	private float speedY;
	
	void Start () {
	}
	
	void OnPress (bool isDown) {
		isPresed = isDown;
		
		if(isDown) {
			currentTouch = UICamera.currentTouch;
			touchPosition = currentTouch.pos;
		}
	}
	
	void FixedUpdate()
	{
		// Decay runs every step; at 0.96 the speed halves after about 17 steps.
		speedX *= speedDamp;
		speedY *= speedDamp;
		if(isPresed) {
			CustomUnitySingleton<CameraManager>.Instance.touchLookCam.HandleRotationMovement(sensitivity * (currentTouch.pos.x - touchPosition.x), sensitivity * (currentTouch.pos.y - touchPosition.y));
			speedX += (currentTouch.pos.x - touchPosition.x);
			speedY += (currentTouch.pos.y - touchPosition.y);
			// Saving the position means the next step uses only new movement.
			touchPosition = currentTouch.pos;
		} else {
			// With speedX 100, sensitivity 0.02 and multiply 0.03, the step is 0.06.
			CustomUnitySingleton<CameraManager>.Instance.touchLookCam.HandleRotationMovement(sensitivity * speedX * speedMultiply, sensitivity * speedY * speedMultiply);
		}
	}
}
