/// <summary>
/// Entry point to the social features; friends come through the Facebook platform.
/// </summary>
public class SocialController : MonoSingleton<SocialController>
{
    public FacebookFriendsPlatform FriendsPlatform { get; private set; }

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
        FriendsPlatform = new FacebookFriendsPlatform();
    }
}
