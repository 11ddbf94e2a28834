public class HistoricalPhoto
{
}
