// Stand-in for UnityEngine.Animation: keeps its states and the one it was told to play; clips have no art here, so a
// state lasts its length (0 unless set) and nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private AnimationState m_Playing;
        private float m_StartedAt;

        public AnimationState this[string name]
        {
            get { return m_States.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return m_Playing != null && Time.time - m_StartedAt < m_Playing.length; }
        }

        /// <summary>Plays the named state from its start (the state is made when there is none of that name).</summary>
        public bool Play(string animation)
        {
            m_Playing = this[animation];
            if (m_Playing == null) m_States.Add(m_Playing = new AnimationState { name = animation });
            m_Playing.time = 0f;
            m_StartedAt = Time.time;
            return true;
        }

        /// <summary>Plays the named state once the current one has ended.</summary>
        public AnimationState PlayQueued(string animation)
        {
            float start = isPlaying ? m_StartedAt + m_Playing.length : Time.time;
            Play(animation);
            m_StartedAt = start;
            return m_Playing;
        }

        public void Stop()
        {
            m_Playing = null;
        }

        /// <summary>Applies the states' current times to the object: nothing is drawn here, so there is nothing to apply.</summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }
    }
}
