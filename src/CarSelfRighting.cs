/*
 * Lifts the car one unit and sets it upright on its current heading once it has stayed tipped
 * (up.y ≤ 0) and slower than velocityThreshold for more than waitTime seconds.
 */
using UnityEngine;

/// <summary>
/// Handles case when the player flips
/// </summary>
public class CarSelfRighting : MonoBehaviour
{

    float lastOkTime;

    [SerializeField]
    float waitTime = 3.0f;

    [SerializeField]
    float velocityThreshold = 1.0f;

    void Update()
    {
        Vector3 up = transform.up;
        if (up.y > 0.0f || GetComponent<Rigidbody>().velocity.magnitude > velocityThreshold)
            lastOkTime = Time.time;
        if (Time.time > lastOkTime + waitTime)
            RightCar();
    }

    void RightCar()
    {
        transform.position += Vector3.up;
        transform.rotation = Quaternion.LookRotation(transform.forward);
    }
}
