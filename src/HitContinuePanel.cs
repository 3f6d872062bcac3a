/*
 * Sets the continue panel's title each time it is enabled, using GameHud.failReasonIndex as an
 * index into titleStrings, so that value must stay within 0 to 3.
 */
using UnityEngine;

public class HitContinuePanel : MonoBehaviour {
	
	public UILabel titleLabel;
	public GameObject adsButton;
	public CustomTable buttonsTable;
	
	private readonly string[] titleStrings = {
		"you crashed",
		"time over",
		"Busted",
		"Cargo Dropped"
	};

	void OnEnable() {
		titleLabel.text = titleStrings[CustomUnitySingleton<GameHud>.Instance.failReasonIndex];
	}
	
	void Update() {
	}
}
