using Facebook.Unity;

namespace Candy.Core.Social
{
    /// <summary>
    /// Starts the social SDKs once the game is loaded.
    /// </summary>
    public static class SocialServices
    {
        /// <summary>
        /// Initializes Facebook once; a player already logged in gets the friends loaded.
        /// </summary>
        public static void Init()
        {
            if (FB.IsInitialized)
                return;

            FB.Init(() =>
            {
                FacebookFriendsPlatform platform = SocialController.Instance.FriendsPlatform;
                if (platform.IsLoggedIn())
                    platform.LoadFriends();
            });
        }
    }
}
