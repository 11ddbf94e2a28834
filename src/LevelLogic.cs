public class LevelLogic : UnityEngine.MonoBehaviour
{
}
