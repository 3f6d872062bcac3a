using UnityEngine;

/// <summary>
/// Look camera rig turned by touch: it keeps on its target's position, and its camera, a child behind and
/// above, turns with it around the target: yaw around the vertical, and tilt up or down within limits.
/// </summary>
public class TouchLookCam : MonoBehaviour {
	
	public Transform target;
	
	private const float MIN_TILT = -45.0f;
	private const float MAX_TILT = 75.0f;
	
	void Update() {
		if(target != null)
			transform.position = target.position;
	}
	
	/// <summary>
	/// x turns the camera by that many degrees around the vertical; a positive y tilts it up.
	/// </summary>
	public void HandleRotationMovement(float x, float y) {
		Vector3 angles = transform.localEulerAngles;
		float tilt = Mathf.Clamp(Mathf.DeltaAngle(0f, angles.x) - y, MIN_TILT, MAX_TILT);
		transform.localRotation = Quaternion.Euler(tilt, angles.y + x, 0f);
	}
}
