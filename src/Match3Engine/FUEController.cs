namespace Match3Engine
{
    public class FUEController : UnityEngine.Component
    {
    }
}
