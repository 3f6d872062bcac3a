/*
 * Draws a minimap that is rotated and centred on the player car, and places objective icons on it.
 * Each frame it reads the car from GameHud, rotates the map sprite by the car's yaw, and offsets
 * it by the car's scaled world XZ position. It then places the objective icons at the current
 * spot's position relative to the car, clamped to a radius so distant targets sit on the edge.
 * Start must run before Update, since it sets limitIcons. Police icons tracked in the dictionary
 * are destroyed on each enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinimapPanel : MonoBehaviour {
	public Transform forwardPanel;
	public Transform borderSprite;
	public Transform mapSprite;
	
	public Transform[] icons;
	
	public GameObject policeIconPrefab;
	
	/// <summary>
	/// Scale from world units to minimap units, used for both the map offset and icon distances.
	/// </summary>
	public float ratioPan;
	public Vector2 offsetPan;
	public float offsetIcons = 10;
	
	
	private Dictionary<Transform, GameObject> policeIcons = new Dictionary<Transform, GameObject>();
	
	private UIWidget widget;
	private float limitIcons;
	
	private Transform centerTransform;
	private Vector2 centerAngle;
	
	void Start() {
		widget = GetComponent<UIWidget>();
		
		
		// Bordas do mapa
		limitIcons = widget.localSize.x / 2 - offsetIcons;
	}
	
	void OnEnable() {
		// Destroys icons left from a previous enable before starting a new dictionary.
		foreach(GameObject g in policeIcons.Values) {
			Destroy (g);
		}
		policeIcons = new Dictionary<Transform, GameObject>();
	}
	
	void Update() {
		
		centerTransform = CustomUnitySingleton<GameHud>.Instance.playerCar.transform;
		// Unit vector of the car's yaw, used as a 2D rotation that maps (x, y) to (x·cos − y·sin,
		// x·sin + y·cos).
		centerAngle = new Vector2(Mathf.Cos(centerTransform.eulerAngles.y * Mathf.Deg2Rad), Mathf.Sin(centerTransform.eulerAngles.y * Mathf.Deg2Rad));
		
		
		// Car position in map units. With ratioPan 0.5 and no offset, a car at x 10, z 4 gives (5,
		// 2), which is then rotated by the yaw.
		Vector2 pos = new Vector2(centerTransform.position.x * ratioPan + offsetPan.x, 
								  centerTransform.position.z * ratioPan + offsetPan.y);

		mapSprite.setEulerZ(centerTransform.eulerAngles.y);
		mapSprite.setLocalPositionX(pos.x * centerAngle.x - pos.y * centerAngle.y);
		mapSprite.setLocalPositionY(pos.x * centerAngle.y + pos.y * centerAngle.x);
        
		if(borderSprite != null)
            borderSprite.setEulerZ(centerTransform.eulerAngles.y);
		
		
		// A CheckPoint spot shows icons[1] and a ParkingPlace shows icons[0]. Any other type
		// leaves both as they were.
		switch (CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.type)
		{
		case ParkingSpot.ParkingSpotType.CheckPoint:
			icons[0].gameObject.SetActive(false);
			icons[1].gameObject.SetActive(true);
			break;
		case ParkingSpot.ParkingSpotType.ParkingPlace:
			icons[0].gameObject.SetActive(true);
			icons[1].gameObject.SetActive(false);
			break;
		}
		
		// Both icons get the same position; only their visibility differs.
		icons[0].transform.localPosition = getCoordIcon(CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.transform.position);
		icons[1].transform.localPosition = getCoordIcon(CustomUnitySingleton<GameHud>.Instance.currentLevel.currentSpot.transform.position);
	}
	
	private Vector3 getCoordIcon(Vector3 objectPos) {
		// Scaled offset from the object to the car, rotated the same way as the map.
		Vector2 temp = new Vector2((centerTransform.position.x - objectPos.x) * ratioPan,
				                     (centerTransform.position.z - objectPos.z) * ratioPan);
				
			Vector2 pos = new Vector2(temp.x * centerAngle.x - temp.y * centerAngle.y,
				                      temp.x * centerAngle.y + temp.y * centerAngle.x);
				
			// Clamping the length keeps the direction: with a limit of 40, an offset of (60, 80),
			// length 100, becomes (24, 32).
			float magnitude = Mathf.Clamp(pos.magnitude, 0, limitIcons);
			float angle = Mathf.Atan2(pos.y, pos.x);
		
		return new Vector3(magnitude * Mathf.Cos(angle), 
				                  magnitude * Mathf.Sin(angle));

	}
}
