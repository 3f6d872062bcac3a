// Stand-in for the Unity engine's Time: game time advanced by the frame loop (Engine.Step).
namespace UnityEngine
{
    public static class Time
    {
        internal static float unscaledDelta;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get { return 1f; } }   // the game never changes it
    }
}
