/*
 * Gives the camera a cull distance for one layer only; the other 31 stay 0 and use the far plane.
 */
using UnityEngine;

public class LayerCulling : MonoBehaviour {	
	public int layer1Index;
	public int layer1Distance;
	// Use this for initialization
	void Start () 
	{
	    float[] distances = new float[32];
	    distances[layer1Index] = layer1Distance;
	    GetComponent<Camera>().layerCullDistances = distances;
	}
}
