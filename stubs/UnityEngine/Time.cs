// Stands in for part of the Unity engine: Time, set by the frame loop (EngineHost.Frame).
namespace UnityEngine
{
    public static class Time
    {
        // Seconds the current frame lasts.
        public static float deltaTime { get; internal set; }

        // Seconds of game time since the start.
        public static float time { get; internal set; }
    }
}
