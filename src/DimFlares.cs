/*
 * Every half second, starting at a random offset, sets this object's LensFlare brightness from its
 * distance to the main camera, and switches the flare off beyond 120.
 */
using UnityEngine;

public class DimFlares : MonoBehaviour
{
    public float idx;
    public float strength = 7;

    void OnEnable()
    {
        InvokeRepeating("SetBrightness", Random.Range(0.1f, 1), 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("SetBrightness");
    }

    void SetBrightness()
    {
        float distance = Mathf.Clamp(Vector3.Distance(Camera.main.transform.position, transform.position), 10, 300);

        if (distance > 120)
        {
            gameObject.GetComponent<LensFlare>().brightness = 0;
            return;
        }

        // strength 7 at the clamped minimum distance of 10 gives 7/25 = 0.28.
        idx = (strength / (2.5f * distance));
        gameObject.GetComponent<LensFlare>().brightness = idx;
    }
}
