/*
 * Sets the UIWidget's alpha to a preset value on Awake. When onEnable is set, it does so again on
 * each enable and calls mPlay on a UITweener if one is present. A UIWidget must be on the same
 * object.
 */
using System;
using UnityEngine;

public class SetAlpha : MonoBehaviour
{
	[Range(0, 1)]
	public float alpha;
	public bool onEnable;
	
	void Awake() {
		gameObject.GetComponent<UIWidget>().alpha = alpha;
	}
	
	void OnEnable() {
		if(onEnable) {
			gameObject.GetComponent<UIWidget>().alpha = alpha;
			if(GetComponent<UITweener>())
				GetComponent<UITweener>().mPlay();
		}
	}
}
