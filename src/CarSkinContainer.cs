/*
 * In Awake, shows only the skin at DataManager.currentCar, hides the others and keeps that skin in
 * currentSkin.
 */
using UnityEngine;

/// <summary>
/// Holds the multiples skins for the player
/// </summary>
public class CarSkinContainer : MonoBehaviour
{
    public CarSkinElement[] cars;
    internal CarSkinElement currentSkin;

    void Awake()
    {
        // currentCar must be a valid index into cars.
        currentSkin = cars[CustomUnitySingletonPersistent<DataManager>.Instance.currentCar];
        for (int i = 0; i < cars.Length; i++)
        {
            if (i == CustomUnitySingletonPersistent<DataManager>.Instance.currentCar)
                cars[i].gameObject.SetActive(true);
            else
                cars[i].gameObject.SetActive(false);
        }
    }

    void Start()
    {

    }


}
