// Stand-in for Facebook.Unity.FB (members come with the work that needs them).
namespace Facebook.Unity
{
    public class FB
    {
    }
}
