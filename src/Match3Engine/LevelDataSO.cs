namespace Match3Engine
{
    public class LevelDataSO : UnityEngine.MonoBehaviour
    {
    }
}
