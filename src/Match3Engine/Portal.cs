namespace Match3Engine
{
    public class Portal : UnityEngine.MonoBehaviour
    {
    }
}
