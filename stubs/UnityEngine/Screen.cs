// Stand-in for UnityEngine.Screen: a fixed portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity reports the real screen's width and height in pixels.
        /// </summary>
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }
    }
}
