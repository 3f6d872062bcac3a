/*
 * Spins a car model around the vertical axis from horizontal drags. While pressed, each physics
 * step rotates by the negated drag and adds the drag to speed, which speedDamp decays each step.
 */
using UnityEngine;

public class RotateCarButton : MonoBehaviour {

	public Transform carTransform;
	
	public float sensitivity = 0.1f;
	public float speedDefault = 0.6f;
	
	[Range(0.0f, 1.0f)]
	public float speedDamp = 0.96f;
	public float speedMultiply = 0.03f;
	
	private bool isPresed;
	private UICamera.MouseOrTouch currentTouch;
	private Vector2 touchPosition;
	
	private float speed;
	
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
		speed *= speedDamp;
		if(isPresed) {
			carTransform.Rotate(Vector3.up, -sensitivity * (currentTouch.pos.x - touchPosition.x));
			speed += (currentTouch.pos.x - touchPosition.x);
			touchPosition = currentTouch.pos;
		} else {
			// Once released, each step rotates by −(speedDefault + speed·speedMultiply); with
			// speed 0 that is −0.6 degrees.
			carTransform.Rotate(Vector3.up, -speedDefault - speed * speedMultiply);
		}
	}
}
