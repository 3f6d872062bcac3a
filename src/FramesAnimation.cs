using System;
using UnityEngine;

/// <summary>
/// Plays the CustomSpriteAnimation on this object once, without looping, and then calls back.
/// </summary>
[RequireComponent(typeof(CustomSpriteAnimation))]
public class FramesAnimation : MonoBehaviour {
	
	private CustomSpriteAnimation spriteAnimation;
	private Action onComplete;
	
	/// <summary>
	/// Forward starts again from the first frame; reverse plays from the current frame back to the
	/// first. onComplete is called once, at the end.
	/// </summary>
	public void play(bool forward, Action onComplete) {
		spriteAnimation = GetComponent<CustomSpriteAnimation>();
		this.onComplete = onComplete;
		spriteAnimation.loop = false;
		spriteAnimation.mGameObject = gameObject;
		spriteAnimation.onComplete = "framesEnded";
		if(forward) {
			spriteAnimation.Reset();
			spriteAnimation.playForward();
		} else {
			spriteAnimation.playReverse();
		}
	}
	
	void Update() {
		// With fewer than two frames nothing animates, so the single frame counts as played.
		if(onComplete != null && spriteAnimation.frames < 2) {
			framesEnded();
		}
	}
	
	void framesEnded() {
		Action done = onComplete;
		onComplete = null;
		if(done != null) {
			done();
		}
	}
}
