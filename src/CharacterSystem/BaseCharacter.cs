namespace CharacterSystem
{
    public class BaseCharacter : UnityEngine.MonoBehaviour
    {
    }
}
