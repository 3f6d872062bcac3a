/*
 * Runs one level's route of ParkingSpots in order. initialize focuses the first spot, dims the
 * rest and places the player car at startPoint. mUpdate uses Time.deltaTime, so it expects to run
 * each frame; it measures the car against the current spot and reports to GameHud. Checkpoints are
 * passed just by getting close; parking places need the car held close and aligned for
 * TIME_TO_PARK seconds. Reaching the last spot calls winGame instead of advancing, so
 * currentSpotIndex never passes the end of the array.
 */
using UnityEngine;

/// <summary>
/// Handles the checkpoints and parking spots for the player to be completed
/// </summary>
public class LevelClass : MonoBehaviour
{
    public GameObject mapObject;
    public float[] timeLevel;
    public GameObject startPoint;
    public ParkingSpot[] parkingSpotArray;
    internal int currentSpotIndex = 0;
    private const float MAX_DISTANCE_CHECK = 6.0f;
    private const float MAX_DISTANCE_TO_PARK = 1.4f;
    private const float MAX_ROTATION_TO_PARK = 5.0f;
    private const float MAX_VELOCITY_TO_PARK = 4.0f;
    private const float TIME_TO_PARK = 5.0f;
    internal bool isParking = false;


    float winTimer;
    public void initialize()
    {
        currentSpotIndex = 0;
        for (int i = 0; i < parkingSpotArray.Length; i++)
            parkingSpotArray[i].setFocus(i == 0);


        Transform startPos = startPoint.transform;

        game.playerCar.transform.position = startPos.position;
        game.playerCar.transform.eulerAngles = startPos.eulerAngles;

        CustomUnitySingleton<CameraManager>.Instance.autoCam.moveInstant();
    }

    void OnDisable()
    {

    }

    public void mUpdate()
    {
        float distance = Vector3.Distance(game.playerCar.transform.position, currentSpot.transform.position);
        float angle;
        Vector3 playerAngle = game.playerCar.transform.eulerAngles;

        angle = Mathf.Abs(Mathf.DeltaAngle(playerAngle.y, currentSpot.transform.eulerAngles.y));

        switch (currentSpot.type)
        {
            case ParkingSpot.ParkingSpotType.CheckPoint:
                if (distance < MAX_DISTANCE_CHECK)
                {
                    if (currentSpotIndex == (parkingSpotArray.Length - 1))
                        game.winGame();
                    else
                    {
                        goNextSpot();
                        game.hitCheckPoint();
                    }
                }
                break;
            case ParkingSpot.ParkingSpotType.ParkingPlace:
                // A value of 0 means within 1.4 units and 5 degrees; each term grows to 1 over 6
                // more units or 30 more degrees. Distance 2.0 at angle 5 gives exactly 0.1, which
                // neither test below treats as a change, so the parking state holds. Distance 4.4
                // at 20 degrees gives 0.5 + 0.5 = 1.
                float percentMatch = Mathf.Clamp01(Mathf.Clamp01((distance - MAX_DISTANCE_TO_PARK) / MAX_DISTANCE_CHECK) +
                                      Mathf.Clamp01((angle - MAX_ROTATION_TO_PARK) / (35.0f - MAX_ROTATION_TO_PARK)));


                if (percentMatch < 0.1f && isParking == false)
                {
                    isParking = true;
                    winTimer = TIME_TO_PARK;
                }
                if (percentMatch > 0.1f && isParking)
                    isParking = false;

                // winTimer + 1 is passed for the countdown display; while not parking, winTimer
                // still holds its last value.
                game.closeToPark(percentMatch, isParking, winTimer + 1.0f);

                if (isParking)
                {
                    winTimer -= Time.deltaTime;
                    if (winTimer <= 0.0f)
                    {
                        isParking = false;
                        game.closeToPark(1.0f, false, 1.0f);

                        if (currentSpotIndex == (parkingSpotArray.Length - 1))
                            game.winGame();
                        else
                        {
                            goNextSpot();

                            game.hitParkSpot();
                        }
                    }

                }
                break;
        }
    }

    public void goNextSpot()
    {
        GameObject previousSpot = currentSpot.gameObject;
        // The old spot fades out and is deactivated in the tween callback, while the next one is
        // focused right away.
        previousSpot.playTween(false, (a) =>
        { previousSpot.SetActive(false); });
        currentSpotIndex++;
        currentSpot.setFocus(true);
    }

    public ParkingSpot currentSpot
    {
        get
        {
            return parkingSpotArray[currentSpotIndex];
        }
    }

    public GameHud game
    {
        get
        {
            return GameHud.Instance;
        }
    }
}
