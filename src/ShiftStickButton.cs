/*
 * Toggles a shift stick by playing its CustomSpriteAnimation forward or in reverse on each press,
 * and ignores presses while an animation is running.
 */
using UnityEngine;

public class ShiftStickButton : MonoBehaviour
{
    private CustomSpriteAnimation mAnimation;
    private bool locked;
    internal bool value = true;

    private void Start()
    {
        this.mAnimation = this.gameObject.GetComponent<CustomSpriteAnimation>();
        this.mAnimation.mGameObject = this.gameObject;
        // The animation reports completion by calling the named method, which unlocks the button.
        this.mAnimation.onComplete = "shiftComplete";
    }

    private void OnPress(bool isDown)
    {
        if (isDown && !this.locked)
        {
            this.locked = true;
            if (value == true)
                this.mAnimation.playForward();
            else
                this.mAnimation.playReverse();
            value = !value;
        }
    }

    public void shiftComplete()
    {
        this.locked = false;
    }
}
