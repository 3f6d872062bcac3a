/*
 * Pulses a ring: each frame the curve value v sets a uniform scale of 4v and a material alpha of
 * 1-v, so at v 0.5 the ring is twice its size and half faded.
 */
using UnityEngine;

public class PoliceCircle : MonoBehaviour {

    public AnimationCurve animCurve;
    private float timer;
    private float animationValue;
    public float animSpeed=1;
    private Vector3 scale= new Vector3(0,0,0);
    // Use this for initialization
    void Start()
    {
        // A random start phase keeps several circles out of step.
        timer = Random.Range(0f,1f);
    }

    // Update is called once per frame
    void Update()
    {
        animationValue = animCurve.Evaluate(timer*animSpeed);
        scale = new Vector3(animationValue*4,animationValue*4,animationValue*4);
        gameObject.transform.GetComponent<Renderer>().material.color= new Color(1, 1, 1, 1 - animationValue);
        transform.localScale = scale;
        timer += Time.deltaTime;

    }
}
