namespace Match3Engine
{
    public class FieldCamera : UnityEngine.Object
    {
    }
}
