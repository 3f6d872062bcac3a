/*
 * Fills the level grid for the pack stored in DataManager.currentPack. On enable it collects the
 * LevelButton children of the table and refreshes them. Changing pack plays levelsTween forward,
 * refreshes the buttons when it finishes, then plays the tween back. Clicking an unlocked level
 * stores its index as the current level and opens the garage.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	public DynamicTable levels;
	
	public GameObject levelsTween;
	
	private LevelButton[] buttons;
	
	int currentPack {
		get { return CustomUnitySingletonPersistent<DataManager>.Instance.currentPack; }
		set { CustomUnitySingletonPersistent<DataManager>.Instance.currentPack = value; }
	}
	void OnEnable() {
		// Buttons are gathered on each enable, and their position in the table's children becomes
		// each button's index.
		buttons = levels.getChildrenList<LevelButton>().ToArray();

		mUpdate();
	}
	
	void levelsUpdate() {
		levelsTween.playTween(true, (a) => {
			mUpdate();
			levelsTween.playTween(false);
		});
	}
	
	void mUpdate() {

		for(int i = 0; i < buttons.Length; i++) {
			// Button i gets its unlocked state for the pack, and its stars from starsLevels at the
			// index returned by getLevelNormal(i).
			buttons[i].setState(CustomUnitySingletonPersistent<DataManager>.Instance.isLevelActive(currentPack, i), i,
				CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.starsLevels[CustomUnitySingletonPersistent<DataManager>.Instance.getLevelNormal(i)]);
		}
	}
	
	public void clickNextPanel() {
		// Moving past the last pack resets the index to 0 without playing the refresh tween.
		currentPack++;
		if(currentPack >= DataManager.maxPacks) {
			currentPack = 0;
		}else {
			levelsUpdate();	
		}
	}
	
	public void clickPrevPanel() {
			// Going below 0 resets the index to 0 without the tween.
			currentPack--;
			if(currentPack < 0) {
				currentPack = 0;
			} else {
				levelsUpdate();	
			}
	}
	
	public void clickLevel(LevelButton button) {
		// Clicks on locked levels are ignored.
		if(CustomUnitySingletonPersistent<DataManager>.Instance.isLevelActive(currentPack, button.index)) {
			CustomUnitySingletonPersistent<DataManager>.Instance.currentLevel = button.index;
			CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage);
		}
	}
}
