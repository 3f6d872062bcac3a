using UnityEngine;

/// <summary>
/// Not Used
/// </summary>
public class PoliceCar : MonoBehaviour
{
}
