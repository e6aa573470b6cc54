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
        public static float deltaTime { get { return Step * timeScale; } }
        public static float fixedTime { get { return time; } }

        internal static void Advance()
        {
            unscaledTime += Step;
            time += Step * timeScale;
        }

        internal static void Reset() { time = 0f; unscaledTime = 0f; timeScale = 1f; }
    }
}
