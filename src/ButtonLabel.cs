/*
 * A component that only holds a UISprite reference and has no behaviour.
 */
using UnityEngine;

public class ButtonLabel : MonoBehaviour {
    public UISprite sprite;
}
