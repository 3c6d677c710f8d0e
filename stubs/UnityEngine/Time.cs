// Stand-in for the game engine: frame time. Each frame is EngineHost.FrameStep long.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeExact;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; } = EngineHost.FrameStep;
        public static float unscaledDeltaTime { get { return EngineHost.FrameStep; } }
        public static float time { get { return (float)timeExact; } }
        public static int frameCount { get; internal set; }
    }
}
