namespace Match3Engine
{
    public class Match3Field : UnityEngine.MonoBehaviour
    {
    }
}
