/*
 * Plays the frame animation, then the object's tween, and when that finishes loads "GameScene".
 */
using UnityEngine;

public class Preloader : MonoBehaviour {
	
	public GameObject animationObject;
	
	void Start() {
		animationObject.GetComponent<FramesAnimation>().play(true, () => {
			animationObject.playTween(true, a => {
				CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("GameScene");
			});
		});
	}
	
}
