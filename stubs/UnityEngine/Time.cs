// Stand-in for Unity's Time: the frame loop (Engine) sets the frame's times.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's length in scaled time: 0 while timeScale is 0.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float timeScale = 1f;
    }
}
