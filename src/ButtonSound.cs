/*
 * On an NGUI click, plays the named clip, but only if the component is enabled, the trigger is
 * OnClick and an AudioController instance exists.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
    public Trigger trigger;
    public string audioClip = "Click";

    public void Start() {
    }

    void OnClick() {
        if (enabled && trigger == Trigger.OnClick) {
            if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist()) {
                AudioController.Play(audioClip);
            }
        }
    }

    public enum Trigger {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
}
