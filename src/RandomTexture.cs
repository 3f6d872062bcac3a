/*
 * At start, gives the renderer one material picked at random from the array.
 */
using UnityEngine;


public class RandomTexture : MonoBehaviour 
{ 
	public Material[] materials;
	
	void Start() {
		transform.GetComponent<Renderer>().material = materials[Random.Range(0, materials.Length)];
	}
}
