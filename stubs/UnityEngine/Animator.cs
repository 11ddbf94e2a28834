// Stand-in for UnityEngine.Animator, AnimatorStateInfo, StateMachineBehaviour and AnimationEvent: the animator keeps its parameters and
// plays the states of its controller (set up with the stand-in's AddState, as the controller asset holds them): a state has a clip length,
// state machine behaviours (told of enter and exit) and clip events (sent to the object's scripts as the clip passes their time).
// A state is entered on Play or on the trigger named after it, at the animator's step before the next Update; nothing moves.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;

        public float length { get; internal set; }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public string stringParameter;
    }

    public class Animator : Behaviour
    {
        private class State
        {
            public AnimatorStateInfo info;
            public StateMachineBehaviour[] behaviours;
            public AnimationEvent[] events;
        }

        private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        private readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
        private readonly HashSet<string> m_Triggers = new HashSet<string>();
        private readonly List<State> m_States = new List<State>();
        private State m_Current;
        private string m_Next;
        private float m_Time;

        public Animator()
        {
            EngineLoop.beforeFrame.Add(Step);
        }

        public float GetFloat(string name)
        {
            m_Parameters.TryGetValue(name, out float value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
        }

        /// <summary>Also reads a trigger: true while it is set and not yet used.</summary>
        public bool GetBool(string name)
        {
            return GetFloat(name) != 0f || m_Triggers.Contains(name);
        }

        public void SetBool(string name, bool value)
        {
            SetFloat(name, value ? 1f : 0f);
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            m_LayerWeights[layerIndex] = weight;
        }

        public void ResetTrigger(string name)
        {
            m_Triggers.Remove(name);
        }

        public void Play(string stateName)
        {
            m_Next = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_Current == null ? default(AnimatorStateInfo) : m_Current.info;
        }

        /// <summary>Stand-in only (the controller asset): a state with its clip length, behaviours and clip events.</summary>
        public void AddState(string name, float length, StateMachineBehaviour[] behaviours, params AnimationEvent[] events)
        {
            m_States.Add(new State { info = new AnimatorStateInfo { name = name, length = length }, behaviours = behaviours ?? new StateMachineBehaviour[0], events = events });
        }

        private void Step()
        {
            if (destroyed) return;
            EngineLoop.beforeFrame.Add(Step);
            if (go == null || !isActiveAndEnabled) return;
            string trigger = m_Triggers.FirstOrDefault(t => m_States.Exists(s => s.info.name == t));
            if (trigger != null)
            {
                m_Triggers.Remove(trigger);
                m_Next = trigger;
            }
            float from = m_Time;
            m_Time += Time.deltaTime;
            if (m_Next != null)
            {
                State next = m_States.Find(s => s.info.name == m_Next) ?? new State { info = new AnimatorStateInfo { name = m_Next }, behaviours = new StateMachineBehaviour[0], events = new AnimationEvent[0] };
                m_Next = null;
                if (m_Current != null)
                {
                    foreach (StateMachineBehaviour b in m_Current.behaviours) b.OnStateExit(this, m_Current.info, 0);
                }
                m_Current = next;
                from = -1f;
                m_Time = 0f;
                foreach (StateMachineBehaviour b in next.behaviours) b.OnStateEnter(this, next.info, 0);
            }
            if (m_Current == null) return;
            foreach (AnimationEvent e in m_Current.events.Where(e => e.time > from && e.time <= m_Time))
            {
                foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                {
                    MethodInfo method = Messages.Find(mb.GetType(), e.functionName);
                    if (method != null) Messages.Send(mb, e.functionName, method.GetParameters().Length == 0 ? new object[0] : new object[] { e.stringParameter });
                }
            }
        }
    }
}
