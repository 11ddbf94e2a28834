using System;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// Keeps a timer view current every frame while its window is shown.
    /// </summary>
    public class ViewTimerUpdater : MonoBehaviour
    {
        private IViewTimer _timer;
        private Func<int> _secondsLeft;

        public void StartUpdate(IViewTimer timer, Func<int> secondsLeft)
        {
            _timer = timer;
            _secondsLeft = secondsLeft;
            Update();
        }

        private void Update()
        {
            if (_timer != null)
            {
                _timer.SetSecondsLeft(_secondsLeft());
            }
        }
    }
}
