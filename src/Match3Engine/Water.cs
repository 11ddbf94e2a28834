namespace Match3Engine
{
    public class Water : UnityEngine.MonoBehaviour
    {
    }
}
