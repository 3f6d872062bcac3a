// Stand-in for Audio Toolkit's AudioController (the sound device): remembers what plays, and prints
// every call as one line.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController> {
	readonly HashSet<string> playing = new HashSet<string>();
	string music;

	static AudioController Device(string line) {
		if (!DoesInstanceExist()) {
			Debug.LogError("Audio: no AudioController for " + line);
			return null;
		}
		System.Console.WriteLine("Audio: " + line);
		return Instance;
	}

	static string Num(float f) {
		return f.ToString(CultureInfo.InvariantCulture);
	}

	public static void Play(string audioID) {
		AudioController a = Device("Play " + audioID);
		if (a != null)
			a.playing.Add(audioID);
	}

	public static void Stop(string audioID, float fadeOut) {
		AudioController a = Device("Stop " + audioID + " fade " + Num(fadeOut));
		if (a != null) {
			a.playing.Remove(audioID);
			if (a.music == audioID)
				a.music = null;
		}
	}

	// One music track at a time: the new one replaces the current one.
	public static void PlayMusic(string audioID) {
		AudioController a = Device("PlayMusic " + audioID);
		if (a != null)
			a.music = audioID;
	}

	public static void SetCategoryVolume(string category, float volume) {
		Device("SetCategoryVolume " + category + " " + Num(volume));
	}

	public static bool IsPlaying(string audioID) {
		AudioController a = Instance;
		return a != null && (a.music == audioID || a.playing.Contains(audioID));
	}
}
