/// <summary>
/// Keeps the player's subscription in step with the store. After the app comes back from the
/// background the store may have changed it, so an update is pending until LoadSubscriptionOperation
/// has read it again.
/// </summary>
public class SubscriptionMainManager : MonoSingleton<SubscriptionMainManager>
{
    public bool PendingUpdate { get; private set; }

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
    }

    private void OnApplicationPause(bool paused)
    {
        if (!paused)
            PendingUpdate = true;
    }

    /// <summary>
    /// The store's status has been read again.
    /// </summary>
    public void OnStatusLoaded()
    {
        PendingUpdate = false;
    }
}
