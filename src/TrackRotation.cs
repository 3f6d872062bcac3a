using UnityEngine;

/// <summary>
/// Rotates the track so the player looks like it goes forward, when actually the player stays in place and the track moves
/// </summary>
public class TrackRotation : MonoBehaviour
{
    public Rigidbody playerCar;

    private float offset = 0;

    void Update()
    {
        // Local forward speed times half, added each frame to scroll the texture; reversing
        // scrolls it back.
        offset += Time.deltaTime * playerCar.transform.InverseTransformDirection(playerCar.GetComponent<Rigidbody>().velocity).z * 0.5f;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

}
