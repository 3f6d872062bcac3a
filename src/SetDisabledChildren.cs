/*
 * On awake, deactivates every listed object, skipping null entries in the array.
 */
using UnityEngine;

public class SetDisabledChildren : MonoBehaviour 
{
	public GameObject[] childrenGameObjects;

	private void Awake()
	{
		foreach(GameObject current in childrenGameObjects)
		{
			if(current != null)
				current.SetActive(false);
		}
	}
}
