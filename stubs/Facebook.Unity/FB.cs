// Stand-in for the Facebook SDK's FB: initializes at once and is never logged in unless a test sets IsLoggedIn.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>False here: no sign-in happens unless a test's own code sets it.</summary>
        public static bool IsLoggedIn { get; set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        private class AppLinkResult : IAppLinkResult
        {
            public string Ref
            {
                get { return null; }
            }
        }

        /// <summary>The game was not opened from an app link here: the result has no ref.</summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            callback(new AppLinkResult());
        }
    }
}
