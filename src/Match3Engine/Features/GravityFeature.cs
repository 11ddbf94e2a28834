namespace Match3Engine.Features
{
    public class GravityFeature
    {
    }
}
