/*
 * Drives two lens flares in opposition from one curve: red follows it, blue its complement, each
 * instance starting at a random phase.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour {

	public AnimationCurve LightCurve;
	public LensFlare redFlare ;
	public LensFlare blueFlare ;
	public float flashSpeed =1;
	float timer;
	
	void Start()
	{
		timer = Random.Range(0f,1f);
	}

	void Update () {
		redFlare.brightness = LightCurve.Evaluate(timer * flashSpeed);
		blueFlare.brightness = 1-LightCurve.Evaluate(timer * flashSpeed);
		timer += Time.deltaTime;
	}
}
