/*
 * Singleton that merges the player's steering, throttle and brake inputs and shows the on-screen
 * controls that match the saved steering settings. When steerType is BAR, Update turns device tilt
 * into a smoothed steering value with a dead zone. The steer, throttle and brake properties add
 * wheel controls, held buttons and keyboard axes each time they are read. Start runs mUpdate once,
 * so a later change to steerType or steerPosition shows only after mUpdate is called again.
 */
using UnityEngine;

public class GameController : CustomUnitySingleton<GameController> 
{
	public GameObject[] leftControls;
	public GameObject[] rightControls;
	public GameObject[] wheelGameObjects;
	public GameObject[] arrowGameObjects;
	
	public SteeringWheelScript[] wheelControllers;
	public IsPressedButton[] leftSteerButtons;
	public IsPressedButton[] rightSteerButtons;
	public IsPressedButton[] throttleButtons;
	public IsPressedButton[] brakeButtons;
	
    float GetAxisH = 0.0f;
    float steerInputAccelerometer = 0.0f;
    Vector3 zeroAc = Vector3.zero;
    Vector3 curAc = Vector3.zero;
    float sensH = 2.0f;
    float smooth = 0.05f;
    float deadZone = 0.12f;
    private const float STEER_MIN = 0.2f;
	private const float STEER_MAX = 1.0f;    
	
	void Start()
	{
		mUpdate();
	}

	void Update()
	{
        if (DataManager.Instance.persistentObject.steerType == SteerType.BAR)
        {
            // The Lerp by deltaTime/smooth eases toward the tilt: at 60 frames per second about a
            // third of the gap closes each frame, and a frame longer than 0.05 s jumps straight to
            // the tilt.
            curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);
            // sensH doubles the tilt before the clamp, so a tilt of 0.5 already reaches full lock.
            GetAxisH = Mathf.Clamp(curAc.x * sensH, -1.0f, 1.0f);


            // Tilt inside the dead zone gives 0, and the rest is rescaled to the same range on
            // both sides: 0.56 maps to (0.56-0.12)/0.88 = 0.5, and full tilt to 1 or -1.
            if (Mathf.Abs(GetAxisH) < deadZone)
            {
                steerInputAccelerometer = 0.0f;
            }
            else
            {
                if (GetAxisH >= 0.0f)
                {
                    steerInputAccelerometer = (GetAxisH - deadZone) / (1.0f - deadZone);
                }
                else
                {
                    steerInputAccelerometer = (GetAxisH + deadZone) / (1.0f - deadZone);
                }
            }
        }
        else
        {
            steerInputAccelerometer = 0.0f;
        }
       
	}
	
    public void mUpdate()
    {
        // Slot 0 holds the controls for steer types ordered before BAR and slot 1 those for BAR;
        // each side shows only when steerPosition names it.
        leftControls[0].SetActive(DataManager.Instance.persistentObject.steerType < SteerType.BAR && DataManager.Instance.persistentObject.steerPosition == PanelPosition.Left);
        leftControls[1].SetActive(DataManager.Instance.persistentObject.steerType == SteerType.BAR && DataManager.Instance.persistentObject.steerPosition == PanelPosition.Left);

        rightControls[0].SetActive(DataManager.Instance.persistentObject.steerType < SteerType.BAR && DataManager.Instance.persistentObject.steerPosition == PanelPosition.Right);
        rightControls[1].SetActive(DataManager.Instance.persistentObject.steerType == SteerType.BAR && DataManager.Instance.persistentObject.steerPosition == PanelPosition.Right);
     

        for (int i = 0; i < wheelGameObjects.Length; i++)
        {
            wheelGameObjects[i].SetActive(DataManager.Instance.persistentObject.steerType == SteerType.WHEEL);
        }

        for (int i = 0; i < arrowGameObjects.Length; i++)
        {
            arrowGameObjects[i].SetActive(DataManager.Instance.persistentObject.steerType == SteerType.ARROW);
        }
    }

	
    public float steer
    {
        get
        {
            float wheelInput = 0f;

            
            foreach (var wheelController in wheelControllers)
                wheelInput += wheelController.value;

            foreach (var leftButton in leftSteerButtons)
                wheelInput -= leftButton.isPressed ? 1 : 0;

            foreach (var rightButton in rightSteerButtons)
                wheelInput += rightButton.isPressed ? 1 : 0;
            // The sources are summed before the clamp and then scaled by 0.2 + 0.8 ×
            // steerSensitivity, so sensitivity 0.5 at full right gives 1 × 0.6 = 0.6.
            return Mathf.Clamp(steerInputAccelerometer + wheelInput + Input.GetAxis("Horizontal"), -1f, 1f) * (STEER_MIN + 0.8f * DataManager.Instance.persistentObject.steerSensitivity);
        }
    }
    
    public float throttle
    {
        get
        {
            float buttonsInput = 0f;
            
            foreach (var throttleButton in throttleButtons)
                buttonsInput += throttleButton.isPressed ? 1 : 0;
            
            // Any held throttle button or an upward axis gives full throttle of 1; Clamp01 caps
            // several sources at 1.
            return Mathf.Clamp01(buttonsInput + (Input.GetAxis("Vertical") > 0 ? 1 : 0));
        }
    }

    public float brake
    {
        get
        {
            float buttonsInput = 0f;

            foreach (var brakeButton in brakeButtons)
                buttonsInput += brakeButton.isPressed ? 1 : 0;

            return Mathf.Clamp01(buttonsInput + (Input.GetAxis("Vertical") < 0 ? 1 : 0));
        }
    }

    public float handBrake
    {
        get
        {
            return Input.GetKey(KeyCode.Space) ? 1f : 0;
        }
    }
}
