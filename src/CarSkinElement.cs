/*
 * Looks up a car model's parts by fixed child paths in Awake and exposes them read-only: the
 * wheels, the brake and reverse light objects and the COG transform.
 */
using UnityEngine;

/// <summary>
/// Holds the player elements, wheels, lights and center of mass
/// </summary>
public class CarSkinElement : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 3 hold FL, FR, BL and BR; slots 4 and 5 stay null when the model lacks WheelML or
    /// WheelMR, which PlayerCar checks before adding a third axle.
    /// </summary>
    private Wheel[] wheels = new Wheel[6];

    private GameObject _brakeLights;
    private GameObject _reverseLights;

    private Transform _centerOfMass;

    public Wheel[] getWheels
    {
        get
        {
            return wheels;
        }
    }

    public GameObject brakeLights
    {
        get
        {
            return _brakeLights;
        }
    }

    public GameObject reverseLights
    {
        get
        {
            return _reverseLights;
        }
    }

    public Transform centerOfMass
    {
        get
        {
            return _centerOfMass;
        }
    }

    void Awake()
    {
        wheels[0] = transform.Find("Wheels/WheelFL").GetComponent<Wheel>();
        wheels[1] = transform.Find("Wheels/WheelFR").GetComponent<Wheel>();
        wheels[2] = transform.Find("Wheels/WheelBL").GetComponent<Wheel>();
        wheels[3] = transform.Find("Wheels/WheelBR").GetComponent<Wheel>();
        wheels[4] = (transform.Find("Wheels/WheelML") != null) ? transform.Find("Wheels/WheelML").GetComponent<Wheel>() : null;
        wheels[5] = (transform.Find("Wheels/WheelMR") != null) ? transform.Find("Wheels/WheelMR").GetComponent<Wheel>() : null;

        // Both light children are required, since .gameObject is read from each Find result
        // without a null check.
        _brakeLights = transform.Find("BrakeLights").gameObject;
        _reverseLights = transform.Find("ReverseLights").gameObject;
        _centerOfMass = transform.Find("COG");
    }
}
