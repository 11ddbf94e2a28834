// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction and the wait instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private object m_Wait;
        private int m_WaitFrame;
        private float m_ResumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            m_Stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (!owner || !owner.gameObject.activeInHierarchy) return done = true;
            if (m_Wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (m_Wait is WaitForSeconds) return Time.time >= m_ResumeAt;
            if (m_Wait is Coroutine c) return c.done;
            if (m_Wait is AsyncOperation op) return op.isDone;
            return Time.frameCount > m_WaitFrame;
        }

        /// <summary>Runs the routine to its next yield; a yielded IEnumerator runs nested at once.</summary>
        internal void Advance()
        {
            while (m_Stack.Count > 0 && !done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = current;
                m_WaitFrame = Time.frameCount;
                if (current is WaitForSeconds wait) m_ResumeAt = Time.time + wait.seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_Time;
        private float m_End = -1f;

        public WaitForSecondsRealtime(float time)
        {
            m_Time = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (m_End < 0f) m_End = Time.realtimeSinceStartup + m_Time;
                return Time.realtimeSinceStartup < m_End;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_Completed;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else m_Completed += value;
            }
            remove { m_Completed -= value; }
        }

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            m_Completed?.Invoke(this);
        }
    }
}
