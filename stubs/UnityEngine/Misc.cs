// Stand-in for the Unity engine's Application, Random, immediate-mode GUI, Animator, AudioListener and AnimationCurve.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        static string platform = "mobile";
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == "mobile"; } }
        public static bool isWebPlayer { get { return platform == "web"; } }
        // The web player's page, served from this machine; empty on the other platforms.
        public static string absoluteURL { get { return isWebPlayer ? "http://localhost/" : string.Empty; } }

        // "mobile", "web" or "desktop".
        public static void SetPlatform(string name) { platform = name; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void ExternalEval(string script) { Console.WriteLine("ExternalEval: " + script); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
    }

    // Seeded the same every run, so runs repeat.
    public static class Random
    {
        static System.Random rng = new System.Random(12345);
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class GUI
    {
        internal static string clicked;
        // The next OnGUI pass answers true for the button with this label, once.
        public static void Click(string label) { clicked = label; }
        public static bool Button(Rect position, string text)
        {
            if (clicked != text) return false;
            clicked = null;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        // No animation plays here, so the parameter changes nothing.
        public void SetBool(string name, bool value) { }
    }

    public class AudioListener : Behaviour { }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public enum WrapMode { Clamp = 1, Loop = 2, PingPong = 4 }

    // Keys joined by cubic Hermite pieces using their tangents; clamped before the first key, and after the last
    // clamped, looped or played back and forth by postWrapMode.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode postWrapMode = WrapMode.Clamp;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            float start = keys[0].time, length = keys[keys.Length - 1].time - start;
            if (time > start + length && length > 0f && postWrapMode == WrapMode.Loop)
                time = start + Mathf.Repeat(time - start, length);
            else if (time > start + length && length > 0f && postWrapMode == WrapMode.PingPong)
                time = start + length - Mathf.Abs(Mathf.Repeat(time - start, 2f * length) - length);
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 1;
            while (keys[i].time < time) i++;
            Keyframe a = keys[i - 1], b = keys[i];
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
