namespace Match3Engine
{
    /// <summary>
    /// An effect made of particles; a pool can hand it out.
    /// </summary>
    public class ParticleEffectBase : EffectBase, IUnityPoolable
    {
    }
}
