/*
 * On awake, puts one mesh picked at random from the array into the MeshFilter.
 */
using UnityEngine;


public class RandomMesh : MonoBehaviour {
	
	
	public Mesh[] meshes;
	
	void Awake() {
		gameObject.GetComponent<MeshFilter>().mesh = meshes[Random.Range(0, meshes.Length)];
	}
	
}
