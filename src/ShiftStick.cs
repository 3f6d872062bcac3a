/*
 * Flips value on each press down and copies it into the animator's Up boolean, so the stick
 * toggles between two poses.
 */
using UnityEngine;

public class ShiftStick : MonoBehaviour
{
    public Animator animatorObject;
    public bool value = true;

	private void Start ()
    {
	}
	
    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            value = !value;
            animatorObject.SetBool("Up", value);
        }
    }
}
