// Stand-in for the Unity engine: Time, advanced by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_FixedTime;
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;
        static int s_FrameCount;
        internal static bool s_InFixed;

        public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixed ? s_FixedDeltaTime : s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        /// <summary>
        /// Unlike Unity, where this reads the real clock and changes within a frame, this stub
        /// returns the unscaled time summed by Advance.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
        }

        internal static void Advance(float dt)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_FixedTime = s_Time;
        }

        internal static void ResetTime()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_FixedTime = 0f;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
            s_InFixed = false;
        }
    }
}
