namespace Match3Engine
{
    public class AnimalRoad : UnityEngine.MonoBehaviour
    {
    }
}
