/*
 * Holds the countdown, progress bar and label that GameHud.closeToPark drives, and hides the
 * countdown on enable.
 */
using UnityEngine;

public class ParkingBar : MonoBehaviour
{
	public GameObject countDownObject;
	public UIProgressBar progressBar;
	public UILabel timerLabel;
	
	void OnEnable() {
		countDownObject.SetActive(false);
	}
}
