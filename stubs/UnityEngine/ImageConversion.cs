// Stand-in for UnityEngine.ImageConversion (members come with the work that needs them).
namespace UnityEngine
{
    public class ImageConversion
    {
    }
}
