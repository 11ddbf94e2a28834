public class FieldBorder : UnityEngine.MonoBehaviour
{
}
