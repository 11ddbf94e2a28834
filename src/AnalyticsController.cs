public class AnalyticsController
{
}
