/*
 * Fails the level through setContinueFailPanel(3) when this package is first hit by anything other
 * than another package or part of a car skin, during the Game state.
 */
using UnityEngine;

/// <summary>
/// Handles the case the player hits a fragile package in the map
/// </summary>
public class FrailPackage : MonoBehaviour
{

    bool destroyed;

    void OnEnable()
    {
        destroyed = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!destroyed)
        {
            ContactPoint contact = collision.contacts[0];
            if (contact.otherCollider.gameObject.GetComponent<FrailPackage>() == null && contact.otherCollider.gameObject.GetComponentInParent<CarSkinElement>() == null)
            {
                if(CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game)
                    CustomUnitySingleton<GameHud>.Instance.setContinueFailPanel(3);
                // Set even outside the Game state, so the package is spent either way until it is
                // re-enabled.
                destroyed = true;
            }
        }
    }

}
