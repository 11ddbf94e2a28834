namespace Match3Engine.Core
{
    public class Element : UnityEngine.MonoBehaviour
    {
    }
}
