// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners, UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void Add(Delegate call)
        {
            m_Listeners.Add(call);
        }

        protected void Remove(Delegate call)
        {
            m_Listeners.Remove(call);
        }

        protected T[] Listeners<T>() where T : Delegate
        {
            return m_Listeners.ConvertAll(d => (T)d).ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        /// <summary>
        /// Only listeners added in code run here, while Unity's UnityEvent also calls the
        /// persistent listeners set up in the inspector.
        /// </summary>
        public void Invoke() { foreach (UnityAction call in Listeners<UnityAction>()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Listeners<UnityAction<T0>>()) call(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in Listeners<UnityAction<T0, T1>>()) call(arg0, arg1); }
    }
}
