using System;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Waits until the condition has held without a break for the delay (game time); each
    /// break starts the count again. The same instance can be yielded again: each wait starts
    /// anew.
    /// </summary>
    public class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;
        private readonly float _delay;
        private float _heldSince = -1f;

        public WaitWhile(Func<bool> predicate, float delay)
        {
            _predicate = predicate;
            _delay = delay;
        }

        public override bool keepWaiting
        {
            get
            {
                if (!_predicate())
                {
                    _heldSince = -1f;
                    return true;
                }
                if (_heldSince < 0f)
                {
                    _heldSince = Time.time;
                }
                if (Time.time - _heldSince < _delay)
                {
                    return true;
                }
                _heldSince = -1f;
                return false;
            }
        }
    }
}
