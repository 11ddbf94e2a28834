// Stand-in for Facebook.Unity.FacebookDelegate<T>: the SDK's callback type.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
}
