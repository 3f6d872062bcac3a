/*
 * Controls two audio categories, Music and Sound, whose volumes are stored in the shared data
 * object; Start applies the stored volumes and begins the ambiance track. pauseAllMusic mutes both
 * categories without changing the stored values, and restoreMusic applies the stored values again
 * only while a pause is active, so a restore without a prior pause does nothing. The volume
 * properties write through to both the stored data and the audio controller, and the boolean
 * toggles map to full volume or silence.
 */
using UnityEngine;

public class SoundManager : CustomUnitySingletonPersistent<SoundManager>
{
    const string startMusicName = "AmbianceMusic1";
    const string musicCategoryName = "Music";
    const string soundCategoryName = "Sound";

    /// <summary>
    /// Set by pauseAllMusic and cleared by restoreMusic, so each pause is undone at most once.
    /// </summary>
    internal bool isPaused;
	
    public void pauseAllMusic()
    {
        isPaused = true;

        AudioController.SetCategoryVolume(musicCategoryName, 0f);
        AudioController.SetCategoryVolume(soundCategoryName, 0f);
    }

    public void restoreMusic()
    {
        if (isPaused)
        {
            isPaused = false;

            AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.musicVolume);
            AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.soundVolume);
        }
    }
	void Start()
	{
        AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.musicVolume);
		AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.soundVolume);

		AudioController.PlayMusic (startMusicName);
    }
	
	public float musicVolume 
    {
		get{ return CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.musicVolume;}
		set
		{
            CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.musicVolume = value;
            AudioController.SetCategoryVolume(musicCategoryName, value);

            if (!AudioController.IsPlaying(startMusicName))
				AudioController.PlayMusic (startMusicName);
        }
    }

	public float soundVolume 
    {
        get { return CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.soundVolume; }
		set
		{
            CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.soundVolume = value;
            AudioController.SetCategoryVolume(soundCategoryName, value);
        }
    }
    public bool musicEnabled
    {
        // Enabled means a stored volume above 0.1, so a volume of 0.05 reads as disabled although
        // it is still audible.
        get { return CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.musicVolume > 0.1f;}
        // Goes through musicVolume, so enabling music also starts the track if it is not playing.
        set { musicVolume = value ? 1f : 0f; }
    }
    
    public bool soundEnabled
    {
        get { return CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.soundVolume > 0.1f;}
        set { soundVolume = value ? 1f : 0f; }
    }
    
    public void restartMusic()
    {
			AudioController.PlayMusic (startMusicName);
    }
}
