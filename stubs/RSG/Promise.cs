// Stand-in for the RSG promises library: a promise without a value that runs its Then callbacks once resolved.
using System;
using System.Collections.Generic;

namespace RSG
{
    public interface IPromise
    {
        PromiseState CurState { get; }

        /// <summary>The returned promise resolves once onResolved has run.</summary>
        IPromise Then(Action onResolved);
    }

    public class Promise : IPromise
    {
        private readonly List<Action> m_Resolved = new List<Action>();

        public PromiseState CurState { get; private set; }

        public void Resolve()
        {
            if (CurState != PromiseState.Pending) throw new InvalidOperationException("Attempt to resolve a promise that is already in state: " + CurState);
            CurState = PromiseState.Resolved;
            foreach (Action action in m_Resolved) action();
            m_Resolved.Clear();
        }

        public IPromise Then(Action onResolved)
        {
            var next = new Promise();
            Action run = () =>
            {
                onResolved();
                next.Resolve();
            };
            if (CurState == PromiseState.Resolved) run();
            else m_Resolved.Add(run);
            return next;
        }
    }
}
