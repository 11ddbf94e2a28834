namespace Game.Analytics
{
    public interface IProductMovementAnalytics
    {
    }
}
