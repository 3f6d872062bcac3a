/*
 * Tells GameHud about a crash when this car hits something hard enough while the HUD is in the
 * Game state.
 */
using UnityEngine;

/// <summary>
/// Handles the collisions for the player and returns the information to the GameHud
/// </summary>
public class CarCollider : MonoBehaviour
{
    private const float MIN_VELOCITY_VALUE = 2.0f;

    void Start()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (enabled && CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game)
        {
            float val = collision.relativeVelocity.magnitude;

            if (collision.contacts.Length > 0)
            {
                ContactPoint contact = collision.contacts[0];
                // Only the first contact counts. Wheel contacts, triggers and FrailPackage
                // objects, which report their own failure, are skipped, and the relative speed
                // must exceed 2, so a 1.5 bump is ignored.
                if (!(contact.thisCollider is WheelCollider) && !contact.otherCollider.isTrigger && contact.otherCollider.gameObject.GetComponent<FrailPackage>() == null
                && val > MIN_VELOCITY_VALUE)
                {
                    CustomUnitySingleton<GameHud>.Instance.onPlayerCollision();
                }
            }
        }
    }
}
