public class CameraController : UnityEngine.MonoBehaviour
{
}
