/*
 * Each time this component is enabled, it activates every direct child GameObject of its
 * transform.
 */
using UnityEngine;

public class ActiveChildren: MonoBehaviour {

    void OnEnable() {
        foreach(Transform tt in transform) {
            tt.gameObject.SetActive(true);
        }
    }

}
