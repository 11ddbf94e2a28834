public interface IMatch3LevelAnalyticsHandler
{
}
