/*
 * Lets the player browse cars, buy them with diamonds and start the game with an owned one. The
 * selected index is kept in DataManager.currentCar through carIndex, so it persists across
 * screens. clickLeft and clickRight swap the visible car object, and mUpdate refreshes the arrows,
 * buy button, price label and play button. A car counts as owned when it is the first one, is
 * marked in boughtCars, or the build is the Web type.
 */
using UnityEngine;

public class Garage : CustomUnitySingleton<Garage> {
	public GameObject menuPanel;
	public GameObject garageObject;
	
	public GameObject buyButton;
	public UILabel buyLabel;
	public GameObject playButton;
	
	public GameObject leftButton;
	public GameObject rightButton;
	
	public GameObject[] carsArray;

	/// <summary>
	/// Diamond price for each car index. It needs at least as many entries as carsArray, and index
	/// 0 is free.
	/// </summary>
	private readonly int[] carPricesDiamonds = {
		0,
		1,
		3,
		5,
		15,
		25,
		40,
		60,
		80,
		100
	};

	void OnEnable ()
	{
		CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled ();
		CustomUnitySingleton<UserInterface>.Instance.setBasePanel (menuPanel);
		
		garageObject.SetActive (true);
		
		// Shows only the car at the stored index.
		for(int i = 0; i < carsArray.Length; ++i) {
		 carsArray[i].SetActive(i == carIndex);
		}
		
		print (carsArray.Length);
		mUpdate ();
	}

	void OnDisable ()
	{
		if (garageObject != null)
			garageObject.SetActive (false);
	}

	public void clickNext ()
	{
		// Play can start only with an owned car.
		if(isCarBought) {
			CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Game, null, null);
		}
	}

	public void clickRight ()
	{
		// The bounds checks keep the index inside carsArray, with no wrapping at either end.
		if (carIndex < carsArray.Length - 1) {
			carsArray[carIndex].SetActive(false);
			carsArray[++carIndex].SetActive(true);
			mUpdate ();
		}
	}

	public void clickLeft ()
	{
		if (carIndex > 0) {
			carsArray[carIndex].SetActive(false);
			carsArray[--carIndex].SetActive(true);
			mUpdate ();
		}
	}
		
	private void mUpdate()
	{
		CustomUnitySingletonPersistent<DataManager>.Instance.currentCar = carIndex;
		leftButton.SetActive(carIndex != 0);
		rightButton.SetActive(carIndex != carsArray.Length - 1);
		
		buyButton.SetActive(!isCarBought);
		
		// The price text is set for every car; whether it is seen depends on buyButton.
		buyLabel.text = string.Concat("buy for " , carPricesDiamonds[carIndex]);
		
		playButton.SetActive(isCarBought);
	}
	
	public void clickBuy() {
		if(!isCarBought) {
			// When the diamonds cover the price, they are spent, the car is recorded and the
			// display refreshes; otherwise the store opens. With 4 diamonds, car 2 (price 3) can
			// be bought, leaving 1, but car 3 (price 5) cannot.
			if(CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds >= carPricesDiamonds[carIndex]) {
				CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds -= carPricesDiamonds[carIndex];
				CustomUnitySingletonPersistent<DataManager>.Instance.buyNewCar(carIndex);
				mUpdate();
			} else {
				CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
			}
			
		}
		
	}
	
	public bool isCarBought {
		get {
			// Web builds treat every car as owned.
			return carIndex == 0
				|| CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.boughtCars[carIndex] ||
				CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web;
		}
	}
	
	private int carIndex {
		get {
			return CustomUnitySingletonPersistent<DataManager>.Instance.currentCar;
		}
		set {
			CustomUnitySingletonPersistent<DataManager>.Instance.currentCar = value;
		}
	}
}
