using UnityEngine;

/// <summary>
/// Not Used
/// </summary>
public class IntroPanel : MonoBehaviour
{

}
