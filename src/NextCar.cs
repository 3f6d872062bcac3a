/*
 * Draws two immediate-mode buttons: one cycles through the cars, showing one at a time, and the
 * other loads the "MafiaCity" scene through TransitionManager. Start hides all cars and shows the
 * first, so cars must not be empty.
 */
using UnityEngine;

public class NextCar : MonoBehaviour {
	public GameObject[] cars;
	private int i;
	
	void OnGUI() {
		if(GUI.Button(new Rect(Screen.width/2-100, Screen.height-70, 200, 50), "ChangeCar"))
		{
			SelectNext();
		}
		if(GUI.Button(new Rect(100, 70, 200, 50), "Go to City"))
		{
			clickStart();
		}
	}
	
	// Use this for initialization
	void Start () {
		
		i = 0;
		
		while(i <= cars.Length -1)
		{
			cars[i].gameObject.SetActive(false);
			i ++;
		}
		
		
		cars[0].gameObject.SetActive(true);
		
		i = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	
	void SelectNext()
	{
		cars[i].gameObject.SetActive(false);
		
		// From the last index the selection wraps to 0, so with 3 cars it goes 0, 1, 2, 0.
		if(i == cars.Length - 1)
		{
			i = 0;
		}
		else i ++;
	
	
		cars[i].gameObject.SetActive(true);
	}
	
	public void clickStart() {
		CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("MafiaCity");
	}
}
