// Stand-in for UnityEngine.Time (Unity engine): simulated time. Each frame of EngineHost advances it by a fixed step,
// so runs are fast and repeatable; the clock counts in doubles, so long waits stay exact.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 0.05f;
        const double exactStep = 0.05;
        static double clock, unscaledClock;

        public static float timeScale = 1f;
        public static float time { get { return (float)clock; } }
        public static float unscaledTime { get { return (float)unscaledClock; } }
        public static float deltaTime { get { return Step * timeScale; } }
        public static float fixedTime { get { return time; } }

        internal static void Advance()
        {
            unscaledClock += exactStep;
            clock += exactStep * timeScale;
        }

        internal static void Reset() { clock = 0; unscaledClock = 0; timeScale = 1f; }
    }
}
