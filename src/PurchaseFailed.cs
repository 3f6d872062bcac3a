using UnityEngine;

public class PurchaseFailed : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Removes the popup at once.
	/// </summary>
	public void clickCancel() {
		DestroyImmediate(gameObject);
	}
}
