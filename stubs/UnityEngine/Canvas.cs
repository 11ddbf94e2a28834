// Stand-in for UnityEngine.Canvas and Camera: they keep their settings (the camera its background colour), nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
    }
}
