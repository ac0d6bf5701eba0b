// Stand-in for UnityEngine.Time (Unity engine): the frame clock. Engine.Step(seconds) advances it:
// deltaTime = seconds × timeScale; unscaled values and realtimeSinceStartup count the host's steps.
namespace UnityEngine
{
    public static class Time
    {
        private static double s_Time;
        private static double s_UnscaledTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_FixedDeltaTime = 0.02f;
        private static float s_TimeScale = 1f;
        private static int s_FrameCount;

        /// <summary>
        /// Inside FixedUpdate this still gives the frame's scaled step, while Unity returns
        /// fixedDeltaTime there.
        /// </summary>
        public static float deltaTime
        {
            get { return s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        // FixedUpdate runs once a frame here, so the unscaled fixed step is the frame's unscaled step.
        public static float fixedUnscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_UnscaledTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static double TimeExact
        {
            get { return s_Time; }
        }

        internal static int FrameCountExact
        {
            get { return s_FrameCount; }
        }

        internal static void BeginFrame(float seconds)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = seconds;
            // No cap is applied to the step here, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime.
            s_DeltaTime = seconds * s_TimeScale;
            s_UnscaledTime += seconds;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = 0.0;
            s_UnscaledTime = 0.0;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_FixedDeltaTime = 0.02f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
        }
    }
}
