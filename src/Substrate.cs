public class Substrate : UnityEngine.MonoBehaviour
{
}
