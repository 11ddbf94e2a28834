// Stand-in for the IronSource ads SDK: no ad is ever available (never pays) and there is no advertiser id.
public class IronSource
{
    private static readonly IronSource _agent = new IronSource();

    public static IronSource Agent
    {
        get { return _agent; }
    }

    public string getAdvertiserId()
    {
        return string.Empty;
    }

    public bool isRewardedVideoAvailable()
    {
        return false;
    }

    public void onApplicationPause(bool isPaused)
    {
        // No ad is ever shown: there is nothing to pause.
    }
}
