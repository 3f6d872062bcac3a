/*
 * Clicking the object deactivates it, hiding it until something reactivates it.
 */
using UnityEngine;

public class hideTitleScreen : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnClick()
    {
        gameObject.SetActive(false);
    }
}
