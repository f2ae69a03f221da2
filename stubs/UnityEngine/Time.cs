// Stand-in for the UnityEngine engine API (not the real engine): Time, advanced 0.02 s per EngineLoop.RunFrame.
namespace UnityEngine
{
    /// <summary>Frame time. Each frame lasts 0.02 s of unscaled time; scaled time advances by that times timeScale.</summary>
    public static class Time
    {
        const float frameStep = 0.02f;
        static double scaled, unscaled;
        internal static bool inFixedStep;

        public static float time => (float)scaled;
        /// <summary>The frame's scaled step; fixedDeltaTime inside FixedUpdate and physics callbacks.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameStep * timeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledTime => (float)unscaled;
        public static float unscaledDeltaTime => frameStep;
        public static float realtimeSinceStartup => (float)unscaled;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaled += frameStep;
            scaled += frameStep * timeScale;
        }

        internal static void Reset()
        {
            scaled = unscaled = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }
}
