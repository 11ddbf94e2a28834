// Stand-in for UnityEngine.Animator: keeps its trigger parameters (set until reset); no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly HashSet<string> m_Triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            m_Triggers.Remove(name);
        }

        /// <summary>As in Unity, a trigger parameter reads as a bool while it is set.</summary>
        public bool GetBool(string name)
        {
            return m_Triggers.Contains(name);
        }
    }
}
