// Stand-in for UnityEngine.Caching: the bundle cache is ready at once.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }
}
