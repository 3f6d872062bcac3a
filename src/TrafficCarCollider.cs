using UnityEngine;
/// <summary>
/// Traffic car collision not used
/// </summary>
public class TrafficCarCollider : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }



}
