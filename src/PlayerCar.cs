/*
 * Each time it is enabled, shows the skin chosen by DataManager.currentCar and rewires the Axles
 * and CarDynamics components to that skin's wheels and center of mass; Awake registers this car
 * with GameHud.
 */
using UnityEngine;

/// <summary>
/// Holds multiple skins for the player car
/// </summary>
public class PlayerCar : MonoBehaviour
{
    public CarSkinElement[] cars;
    internal Axle otherAxle;
    internal CarSkinElement currentSkin;
    private Axles axels;
    private CarDynamics carDynamics;

    void Awake()
    {
        GameHud.Instance.playerCar = this;
    }

    void OnEnable()
    {
        currentSkin = cars[CustomUnitySingletonPersistent<DataManager>.Instance.currentCar];
        for (int i = 0; i < cars.Length; i++)
            cars[i].gameObject.SetActive(i == CustomUnitySingletonPersistent<DataManager>.Instance.currentCar);

        axels = axels ?? GetComponent<Axles>();

        axels.frontAxle.leftWheel = currentSkin.getWheels[0];
        axels.frontAxle.rightWheel = currentSkin.getWheels[1];
        axels.rearAxle.leftWheel = currentSkin.getWheels[2];
        axels.rearAxle.rightWheel = currentSkin.getWheels[3];

        // The first enable keeps the configured extra axle, so it can be restored after a
        // four-wheel skin empties otherAxles.
        if (otherAxle == null)
            otherAxle = axels.otherAxles[0];

        // Both middle wheels must exist for the third axle; otherwise the car runs on two axles.
        if (currentSkin.getWheels[4] != null && currentSkin.getWheels[5] != null)
        {
            axels.otherAxles = new Axle[] { otherAxle };
            axels.otherAxles[0].leftWheel = currentSkin.getWheels[4];
            axels.otherAxles[0].rightWheel = currentSkin.getWheels[5];

        }
        else
            axels.otherAxles = new Axle[0];


        axels.SetWheels();


        carDynamics = carDynamics ?? GetComponent<CarDynamics>();
        carDynamics.centerOfMass = currentSkin.centerOfMass;



    }


}
