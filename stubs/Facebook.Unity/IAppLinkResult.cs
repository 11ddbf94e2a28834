// Stand-in for Facebook.Unity.IAppLinkResult: the app link the game was opened with.
namespace Facebook.Unity
{
    public interface IAppLinkResult
    {
        string Ref { get; }
    }
}
