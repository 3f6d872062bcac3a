/*
 * Represents one button in the level grid: it shows the level number, the unlocked or locked look,
 * and the earned stars when unlocked.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	
	public GameObject activeObject;
	public GameObject inactiveObject;
	public UILabel label;

	public GameObject[] stars;
	
	internal bool isActive;
	
	internal int index;
	
	internal bool adsReady = false;
	
	public void setState(bool pActive, int pIndex, int starsNumber) {
		// Labels are 1-based, so index 0 shows "1".
		label.text = (pIndex + 1).ToString();
		
		isActive = pActive;
		index = pIndex;
		
		activeObject.SetActive(pActive);
		
		updateLock();
		// Stars are updated only on unlocked buttons. With starsNumber 2, the first two star
		// objects show.
		if(isActive) {
			for(int i = 0; i < stars.Length; ++i) {
				stars[i].SetActive(i < starsNumber);
			}
		}
		
	}
	
	void updateLock() {
		inactiveObject.SetActive(!isActive);
	}
}
