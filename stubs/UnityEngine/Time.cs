// Stand-in for UnityEngine.Time (Unity engine): simulated time. Each frame of EngineHost advances it by a fixed step,
// so runs are fast and repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 0.05f;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        internal static float levelLoadTime;

        internal static void Advance()
        {
            frameCount++;
            unscaledTime += Step;
            time += Step * timeScale;
        }

        internal static void Reset() { time = 0f; unscaledTime = 0f; frameCount = 0; timeScale = 1f; levelLoadTime = 0f; }
    }
}
