// Stand-in for UnityEngine.Time (Unity engine): frame times kept by EngineLoop; deltaTime and time follow timeScale.
namespace UnityEngine
{
    public class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        /// <summary>Only stored: the physics stand-in moves bodies by deltaTime.</summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void EngineReset()
        {
            time = deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
