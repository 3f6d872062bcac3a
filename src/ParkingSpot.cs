using UnityEngine;

/// <summary>
/// Element on the map that the player cars must reach to either continue to the next or park
/// </summary>
public class ParkingSpot : MonoBehaviour
{
    public enum ParkingSpotType
    {
        CheckPoint,
        ParkingPlace
    }

    public ParkingSpotType type;
    public GameObject focusGameObject;
    public GameObject disabledGameObject;

    /// <summary>
    /// Also resets alpha to full and re-enables the object, undoing the fade from goNextSpot.
    /// </summary>
    public void setFocus(bool value)
    {
        GetComponent<AlphaCollector>().alpha = 1;
        gameObject.SetActive(true);
        focusGameObject.SetActive(value);
        disabledGameObject.SetActive(!value);
    }
}
