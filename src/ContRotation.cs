using UnityEngine;

public class ContRotation : MonoBehaviour {
    public float rotationsPerMinute = 10f;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // 360 / 60 = 6 degrees per second per rpm, so 10 rpm turns 60 degrees a second around Y.
        transform.Rotate(0f, 6 * rotationsPerMinute * Time.deltaTime, 0f);
    }
}
