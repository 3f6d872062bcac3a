/*
 * Drives a RotateCamera from drags on this widget and keeps orbiting when released. While pressed,
 * each frame moves the camera by the scaled drag and records the horizontal direction and
 * accumulated speed. Once released, it keeps moving horizontally at defaultSpeed.x plus the
 * decaying drag speed, in the last drag direction, and vertically along a slow wave driven by
 * mTime.
 */
using UnityEngine;

public class RotateCameraButton : MonoBehaviour {

	public RotateCamera cam;
	
	public Vector2 sensitivity = new Vector2(0.08f, 0.005f);
	public float speedDefault = 0.1f;
	
	[Range(0.0f, 1.0f)]
	public float speedDamp = 0.96f;
	public float speedMultiply = 0.03f;
	public Vector2 defaultSpeed = new Vector2(0.1f, 0.002f);
	
	private bool isPresed;
	private UICamera.MouseOrTouch currentTouch;
	
	private Vector2 touchPosition;
	
	private float speedX;
	private float speedY;
	
	private float mTime;
	
	/// <summary>
	/// Holds 1 or −1, taken from the sign of the last horizontal drag larger than 0.1.
	/// </summary>
	private float directionSpin = 1;
	
	void Start () {
	}
	
	void OnPress (bool isDown) {
		isPresed = isDown;
		
		if(isDown) {
			currentTouch = UICamera.currentTouch;
			touchPosition = currentTouch.pos;
		}
	}
	
	void Update() {
		// Advances by a fixed 0.01 per frame rather than elapsed time, so the wave's pace follows
		// the frame rate.
		mTime += 0.01f;
		speedX *= speedDamp;
		speedY *= speedDamp;
		if(isPresed) {
			cam.move((sensitivity.x) * (currentTouch.pos.x - touchPosition.x), sensitivity.y * (currentTouch.pos.y - touchPosition.y));
			// Horizontal speed adds the absolute movement because the direction is kept in
			// directionSpin; vertical speed keeps its sign.
			speedX += Mathf.Abs(currentTouch.pos.x - touchPosition.x);
			speedY += (currentTouch.pos.y - touchPosition.y);
			
			
			// Movements of 0.1 or less do not change the direction.
			if(Mathf.Abs(currentTouch.pos.x - touchPosition.x) > 0.1f) {
				directionSpin = Mathf.Sign(currentTouch.pos.x - touchPosition.x);
			}
			
			touchPosition = currentTouch.pos;
		} else {
			// With the defaults and speedX 0, the horizontal step is 0.1 times directionSpin.
			cam.move((defaultSpeed.x + (sensitivity.x) * speedX * speedMultiply) * directionSpin,
				defaultSpeed.y * Mathf.Sin(mTime * 0.4f) * Mathf.Cos(mTime * 0.3f + 1) + sensitivity.y * speedY * speedMultiply);
		}
	}
}
