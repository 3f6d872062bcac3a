using UnityEngine;

/// <summary>
/// Not Used
/// </summary>
public class LightsScript : MonoBehaviour
{

}
