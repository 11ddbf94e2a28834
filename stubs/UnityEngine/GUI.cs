// Stand-in for UnityEngine.GUI (immediate-mode UI): nothing is drawn; a button reports the click EngineLoop.ClickGUI gave it.
namespace UnityEngine
{
    public static class GUI
    {
        internal static string clicked;

        public static bool Button(Rect position, string text)
        {
            if (text != clicked) return false;
            clicked = null;
            return true;
        }

        public static void Label(Rect position, string text)
        {
        }
    }
}
