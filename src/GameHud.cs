/*
 * Runs one level's play session. On enable it hides its children, resets health, time and state,
 * activates the current level's map and level, and may open a tutorial panel. Update refreshes the
 * countdown and stars, switches between Game and Pause depending on whether the HUD panel is
 * active, and advances the timer only in Game while the level is not parking. Collisions and
 * time-outs go through setContinueFailPanel into End and a continue screen, from which the player
 * continues (by diamond or ad) or abandons. failReasonIndex is shared with HitContinuePanel, which
 * reads it to pick its title.
 */
using UnityEngine;

public class GameHud : CustomUnitySingleton<GameHud>
{
	/// <summary>
	/// Seconds taken off levelTime when continuing after a failure that was not a time-out.
	/// </summary>
	private const int BONUS_TIME = 10;
	
	public GameObject hudPanel;
	public GameObject gameContainer;
	
	public GameObject tutorialPanel;
	public GameObject hitContinuePanel;
	public GameObject failPanel;
	public GameObject completePanel;
	
	public ParkingBar parkingBar;
	public GameObject[] starsObjects;
	public GameObject[] heartObjects;
	public UILabel timeLabel;
	
	public GameObject levelSelect;

	/// <summary>
	/// Set to 0 when health runs out and to 1 when time runs out. HitContinuePanel uses it as an
	/// index into its title array.
	/// </summary>
	internal int failReasonIndex = 0;
	internal LevelClass currentLevel;
	internal PlayerCar playerCar;
	
	/// <summary>
	/// Seconds of play counted in Update and compared against the currentLevel.timeLevel
	/// thresholds.
	/// </summary>
	internal float levelTime;

	internal ParkingState currentState;
	
	internal int health;
	
	/// <summary>
	/// Once a continue is used, the three-star rating is ruled out for the rest of the session.
	/// </summary>
	private bool hasGameContinued;
	
	/// <summary>
	/// Star rating from elapsed time: below timeLevel[0] with no continue gives 3, below
	/// timeLevel[1] gives 2, otherwise 1. With thresholds 30 and 60: 25 s without a continue gives
	/// 3, 25 s after a continue gives 2, and 70 s gives 1.
	/// </summary>
	public int finalStars {
		get {
			return (levelTime < currentLevel.timeLevel [0] && !hasGameContinued) ? 3 :
				(levelTime < currentLevel.timeLevel [1]) ? 2 : 1;
		}
	}

	void OnEnable ()
	{
		// Hides every child panel so the session starts with only what is enabled below.
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
		
		parkingBar.gameObject.SetActive (false);
		
		CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled ();
		CustomUnitySingleton<UserInterface>.Instance.setBasePanel (hudPanel);
		
		gameContainer.SetActive (true);
		
		hasGameContinued = false;
		health = CustomUnitySingletonPersistent<DataManager>.Instance.maxHealth;
		
		levelTime = 0;
		currentState = ParkingState.Init;
		
		currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
		CustomUnitySingleton<LevelContainer>.Instance.setActiveMap (currentLevel.mapObject);
		CustomUnitySingleton<LevelContainer>.Instance.setActiveLevel (CustomUnitySingletonPersistent<DataManager>.Instance.currentLevelNormal);
				
		// Runs after the map and level have been made active.
		currentLevel.initialize ();
		
		foreach (GameObject star in starsObjects) {
			star.SetActive (false);
		}
		// Resets each heart with the reverse tween of the one played when a heart is lost.
		foreach (GameObject heart in heartObjects) {
			heart.playTween (false);
		}
		// The tutorial panel opens only in the Web build type and only on level 0.
		if(CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web &&
			CustomUnitySingletonPersistent<DataManager>.Instance.currentLevel == 0) {
			CustomUnitySingleton<UserInterface>.Instance.goToPanel (tutorialPanel);
		}
	}

	void OnDisable ()
	{
		if (gameContainer != null)
			gameContainer.SetActive (false);
		StopAllCoroutines ();
	}

	public void endTutorial ()
	{
	}

	public void startGame ()
	{
		currentState = ParkingState.Game;
	}

	void Update ()
	{
		// Shows the remaining time; timeLevel[2] is the limit at which the level fails.
		timeLabel.text = UtilParking.FormatSeconds (currentLevel.timeLevel [2] - levelTime);
		for (int i = 0; i < starsObjects.Length; ++i) {
			// Stars are shown for each index below finalStars, so they drop as time passes.
			starsObjects [i].setVisibleTween (i < finalStars);
		}
		// When another panel covers the HUD, the state becomes Pause, and it returns to Game once
		// the HUD is active again. Init and End are not affected.
		if (currentState == ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive (hudPanel))
			currentState = ParkingState.Pause;
		if (currentState == ParkingState.Pause && CustomUnitySingleton<UserInterface>.Instance.isPanelActive (hudPanel))
			currentState = ParkingState.Game;
		// The clock stops while the level reports isParking.
		if (currentState == ParkingState.Game && !currentLevel.isParking) {
			levelTime += Time.deltaTime;
			if (levelTime >= currentLevel.timeLevel [2]) {
				// Reason 1 marks the time-out. Because this moves the state to End, it fires only
				// once.
				setContinueFailPanel (1);
			}
		}
		if(currentState == ParkingState.Game) {
			// Level logic runs only in the Game state.
			currentLevel.mUpdate ();
		}
	}
	
	
	/// <summary>
	/// The bar hides once value reaches 0.9. Progress shows 1 − value, so a value of 0.25 fills
	/// 75%. The countdown shows while isParking, and winTime is rounded for the label, so 2.6 reads
	/// "Wait for 3 seconds".
	/// </summary>
	public void closeToPark(float value, bool isParking, float winTime) {
		parkingBar.gameObject.setVisibleTween (value < 0.9f);
		parkingBar.progressBar.value = 1f - value;
		parkingBar.countDownObject.setVisibleTween (isParking);
		parkingBar.timerLabel.text = "Wait for " +  Mathf.RoundToInt(winTime) +  " seconds";
	}
	
	
	
	
	
	
	
	public enum ParkingState
	{
		Pause,
		Init,
		Game,
		End
	}

	public void setContinueFailPanel (int reason)
	{
		failReasonIndex = reason;
		// End stops Update from advancing time or running level logic.
		currentState = ParkingState.End;
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel (hitContinuePanel, null);
	}
	
	public void clickAbandonLevel() {
		// Abandoning clears the base panel, and when that completes, the fail panel is tweened in.
		currentState = ParkingState.End;
		
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("Abandon", "HitContinueForFree", "HitContinueForFree");
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () => {
			failPanel.playTween(true, a => {});
		});
		
	}
	
	public void clickContinueFor1() {
		
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitContinueForDiamond", "HitContinueForDiamond", "HitContinueForDiamond");
		// One diamond buys a continue. With none, the store panel opens instead.
		if(CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds > 0) {
			CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds -= 1;
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ContinueForDiamond", "ContinueForDiamond", "ContinueForDiamond");
			continueLevelFromFail();
		} else {
			CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
		}
	}
	
	public void clickContinueForFree() {
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitContinueForFree", "HitContinueForFree", "HitContinueForFree");
		// continueLevelFromFail is passed as the callback for ShowAds.
		CustomUnitySingletonPersistent<UnityAdsManager>.Instance.ShowAds(continueLevelFromFail);
	}

	public void continueLevelFromFail ()
	{
		// After a time-out the clock restarts at zero. Otherwise it moves back by BONUS_TIME, with
		// a floor of 0: 14 s becomes 4 s and 7 s becomes 0.
		if (failReasonIndex == 1) // Acabou se o tempo
			levelTime = 0;
		else
			levelTime = (levelTime >= BONUS_TIME) ? (levelTime - BONUS_TIME) : 0;
		health = CustomUnitySingletonPersistent<DataManager>.Instance.maxHealth;
		foreach (GameObject heart in heartObjects) {
			heart.playTween(false);
		}
		
		// Rules out three stars from here on (see finalStars).
		hasGameContinued = true;
		
		currentState = ParkingState.Game;
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel (hudPanel, null);
	}

	public void winGame ()
	{
		currentState = ParkingState.End;
		
		// Passes the star rating as it stands at the moment of winning.
		CustomUnitySingletonPersistent<DataManager>.Instance.levelComplete(finalStars);

		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () => {
			completePanel.playTween(true, a => {});
		});
	}

	public void restartClick ()
	{
		// Reloads the Game screen to replay the level.
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Game, null, () => {});
	}

	public void clickContinueFromWin ()
	{
		// Moves on to the next level before going to the garage.
		CustomUnitySingletonPersistent<DataManager>.Instance.setNextLevel();
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Garage, null, () => {});
	}

	public void levelClick ()
	{
		// Returns to the title screen with the levelSelect panel opened.
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Titlescreen, levelSelect, () => {});
	}

	public void menuClick ()
	{
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Titlescreen, null, () => {});
	}

	public void hitCheckPoint ()
	{
	}
	
	
	public void hitParkSpot ()
	{
	}
	
	public void onPlayerCollision ()
	{
		// The health check keeps hits after zero from indexing below the array. Each hit hides the
		// heart at the new health index, so with 3 hearts the first hit hides heartObjects[2].
		if (health > 0) {
			health--;
			heartObjects [health].playTween (true, x => {
				x.SetActive (false);
			});
			// Running out of health fails the level with reason 0.
			if (health == 0)
			{
				setContinueFailPanel (0);
			}
		}
	}

}
