// Stand-in for the Unity engine's Input and Cursor: axes, keys and tilt set from outside (the console); the cursor printed by its texture's name.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space = 32 }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> keys = new HashSet<string>();

        public static Vector3 acceleration { get; set; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }

        public static void SetAxis(string name, float value) { axes[name] = Mathf.Clamp(value, -1f, 1f); }
        public static void SetKey(string name, bool down)
        {
            if (down) keys.Add(name.ToLowerInvariant()); else keys.Remove(name.ToLowerInvariant());
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            System.Console.WriteLine("Cursor: " + texture.name);
        }
    }
}
