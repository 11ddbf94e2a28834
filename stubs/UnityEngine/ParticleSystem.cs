// Stand-in for UnityEngine.ParticleSystem (members come with the work that needs them).
namespace UnityEngine
{
    public class ParticleSystem : UnityEngine.Component
    {
    }
}
