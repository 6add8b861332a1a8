// Stand-in for the Unity engine: Time. Each EngineLoop.Frame() advances a fixed 1/60 s times
// timeScale (scaled figures) and 1/60 s (unscaled and realtime figures).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static double s_Time, s_Unscaled, s_Realtime;
        internal static float s_DeltaTime;
        static float s_TimeScale = 1f;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        /// <summary>
        /// Returns deltaTime unchanged in this stub, whereas Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return FrameSeconds; } }
        public static float unscaledTime { get { return (float)s_Unscaled; } }
        public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
        internal static double s_LevelLoadTime;
        public static int frameCount { get; internal set; }
        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        internal static void Advance()
        {
            frameCount++;
            s_DeltaTime = FrameSeconds * s_TimeScale;
            s_Time += s_DeltaTime;
            s_Unscaled += FrameSeconds;
            s_Realtime += FrameSeconds;
        }
    }
}
