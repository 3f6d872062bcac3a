/*
 * Mirrors an NGUI press state; enabling or disabling clears it, so a disabled button reads as not
 * held.
 */
using UnityEngine;

public class IsPressedButton : MonoBehaviour
{	
	internal bool isPressed = false;

    void OnEnable()
    {   
        isPressed = false;
    }

    void OnDisable()
    {        
       isPressed = false;
    }

    void OnPress(bool isDown)
	{		
        if (enabled)
        {
            isPressed = isDown;		
        }
	}
}
