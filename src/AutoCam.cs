using UnityEngine;

/// <summary>
/// Camera rig that follows its target's position and heading, easing towards them each frame.
/// </summary>
public class AutoCam : MonoBehaviour {
	
	public Transform target;
	
	private const float MOVE_SPEED = 3.0f;
	private const float TURN_SPEED = 1.0f;
	
	void Update() {
		if(target == null)
			return;
		transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * MOVE_SPEED);
		transform.rotation = Quaternion.Lerp(transform.rotation, heading(), Time.deltaTime * TURN_SPEED);
	}
	
	/// <summary>
	/// Only the target's yaw is followed, so the rig stays level when the car tilts.
	/// </summary>
	private Quaternion heading() {
		return Quaternion.Euler(0f, target.eulerAngles.y, 0f);
	}
	
	/// <summary>
	/// Puts the rig on its target at once, e.g. after the car is placed at a level's start.
	/// </summary>
	public void moveInstant() {
		if(target == null)
			return;
		transform.position = target.position;
		transform.rotation = heading();
	}
}
