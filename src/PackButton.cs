/*
 * Shows one of several skins and sets its sprite name from a prefix plus a number. Awake hides all
 * skins, and setInstance hides the skin shown before, tracked in old, before showing skin i.
 */
using UnityEngine;

public class PackButton : MonoBehaviour {
	
	public GameObject[] skins;
	public UISprite[] sprites;
	public string[] prefix;
	
	private int old = -1;
	
	void Awake() {
		for(int i = 0; i < skins.Length; i++) {
			skins[i].SetActive(false);
		}
	}
	
	public void setInstance(int i, int index) {
		if(old != -1) {
			skins[old].SetActive(false);
		}
		
		old = i;
		skins[i].SetActive(true);
		if(sprites[i] != null)
			sprites[i].spriteName = prefix[i] + index;
	}
}
