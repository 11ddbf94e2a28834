public class Transporter : UnityEngine.MonoBehaviour
{
}
