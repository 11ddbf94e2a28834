public class UIBaseWindow : UnityEngine.MonoBehaviour
{
}
