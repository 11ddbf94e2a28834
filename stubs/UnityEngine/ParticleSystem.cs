// Stand-in for UnityEngine.ParticleSystem: it plays from the start (play on awake) until stopped; no particles are simulated.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear
    }

    public class ParticleSystem : UnityEngine.Component
    {
        private bool m_Stopped;

        public bool isPlaying
        {
            get { return !m_Stopped && gameObject.activeInHierarchy; }
        }

        /// <summary>With no particles simulated, either behaviour ends the play at once; withChildren stops the systems below too.</summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) system.m_Stopped = true;
        }
    }
}
