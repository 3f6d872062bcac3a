/*
 * Binds the settings panel's NGUI controls to SoundManager and to DataManager's persistent
 * settings. OnEnable copies the stored values into the music and sound toggles, the control and
 * position toggle groups, and the optional sensitivity slider. The public update methods, wired to
 * the controls' events, write changes back. Control and position choices are stored as the index
 * of the checked toggle in its array. GameController.mUpdate is then called so the new steering
 * setup applies.
 */
using System;
using UnityEngine;

public class Settings : MonoBehaviour
{
    public UIToggle musicToggle;
    public UIToggle soundToggle;
    public UIToggle[] controlToggles;
    public UIToggle[] positionToggles;
    public UISlider sensitivityControl;

    private void OnEnable()
    {
        this.musicToggle.value = CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled;
        this.soundToggle.value = CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled;
        for (int i = 0; i < this.controlToggles.Length; i++)
        {
            // Checks only the toggle whose index equals the stored steerType; for example,
            // steerType 1 checks the second toggle and clears the rest.
            this.controlToggles[i].value = (i == CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.steerType);
        }
        for (int i = 0; i < this.positionToggles.Length; i++)
        {
            this.positionToggles[i].value = (i == CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.steerPosition);
        }
        // The slider may be left unassigned here, but updateSensitivity reads it without a check,
        // so it must be set wherever that method is wired.
        if (this.sensitivityControl != null)
        {
            this.sensitivityControl.value = CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.steerSensitivity;
        }
    }

    public void updateMusic()
    {
        CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = this.musicToggle.value;
    }

    public void updateSound()
    {
        CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled = this.soundToggle.value;
    }

    public void resetProgress()
    {
        CustomUnitySingletonPersistent<DataManager>.Instance.resetProgress();
    }

    public void resetTransactions()
    {
        Unibiller.restoreTransactions();
    }

    public void updateControlToggles(UIToggle uiToggle)
    {
        // Ignores calls for a toggle being unchecked, so only the newly selected toggle sets
        // steerType.
        if (uiToggle.value == true)
        {
            // IndexOf returns -1 when the toggle is not in controlToggles.
            CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.steerType = Array.IndexOf(this.controlToggles, uiToggle);
            CustomUnitySingleton<GameController>.Instance.mUpdate();
        }
    }

    public void updatePositionToggles(UIToggle uiToggle)
    {
        if (uiToggle.value == true)
        {
            CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.steerPosition = Array.IndexOf(this.positionToggles, uiToggle);
            CustomUnitySingleton<GameController>.Instance.mUpdate();
        }
    }

    public void updateSensitivity()
    {
        CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.steerSensitivity = this.sensitivityControl.value;
    }
}
