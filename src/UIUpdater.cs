public class UIUpdater : UnityEngine.MonoBehaviour
{
}
