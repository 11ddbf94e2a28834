// Stand-in for UnityEngine.Input: the touch switches (no touches arrive here).
namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
    }
}
