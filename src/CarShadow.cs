using UnityEngine;

/// <summary>
/// Rotates the shadow of the player
/// </summary>
public class CarShadow : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {
        // Keeps only the parent's yaw so the shadow stays flat when the car pitches or rolls.
        transform.rotation = Quaternion.Euler(0, transform.parent.rotation.eulerAngles.y, 0);
    }
}
