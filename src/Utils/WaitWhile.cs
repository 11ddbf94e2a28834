using System;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Waits while the condition holds, then until it has stayed false for the delay (game time).
    /// The same instance can be yielded again: each wait starts anew.
    /// </summary>
    public class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        private readonly float _delay;
        private float _freeSince = -1f;

        public WaitWhile(Func<bool> predicate, float delay)
        {
            _predicate = predicate;
            _delay = delay;
        }

        public override bool keepWaiting
        {
            get
            {
                if (_predicate())
                {
                    _freeSince = -1f;
                    return true;
                }
                if (_freeSince < 0f) _freeSince = Time.time;
                if (Time.time - _freeSince < _delay) return true;
                _freeSince = -1f;
                return false;
            }
        }
    }
}
