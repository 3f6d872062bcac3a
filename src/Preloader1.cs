/*
 * Plays the logo tween and loads "GameScene" when it finishes.
 */
using UnityEngine;

public class Preloader1 : MonoBehaviour {
	
	public GameObject logo;
	
	void Start() {
		logo.playTween(true, (a) => {
			CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("GameScene");
		});
	}
}
