/*
 * Returns an object to the local position and rotation it had at Awake each time it is enabled,
 * and stops any Rigidbody on it, so a re-enabled object starts at rest from its first pose.
 */
using UnityEngine;

public class ObjectResetPos : MonoBehaviour
{
    private Vector3 originalPosition;
    private Quaternion originalRotation;
    // Use this for initialization
    void Awake()
    {
        originalPosition = transform.localPosition;
        originalRotation = transform.localRotation;
    }

    void OnEnable()
    {
      
        transform.localPosition = originalPosition;
        transform.localRotation = originalRotation;

        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }  
    }    
}
