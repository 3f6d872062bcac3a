/*
 * Records in Awake the direct children that carry PoliceCar, and re-activates every direct child,
 * police car or not, each time it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Not Used
/// </summary>
public class PoliceCarContainer : MonoBehaviour
{
    internal List<Transform> policeCars = new List<Transform>();
    void Awake()
    {
        foreach (Transform aux in transform)
        {
            if (aux.GetComponent<PoliceCar>() != null)
            {
                policeCars.Add(aux);
            }
        }
    }

    void OnEnable()
    {
        foreach (Transform aux in transform)
        {
            aux.gameObject.SetActive(true);
        }
    }
}
