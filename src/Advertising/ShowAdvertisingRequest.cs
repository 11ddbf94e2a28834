using System;
using UnityEngine;

namespace Advertising
{
    /// <summary>
    /// Asks a unit to show a video for a placement. The game stands still while the video is open; a video
    /// watched to its end (ShowSucces) earns the reward.
    /// </summary>
    public class ShowAdvertisingRequest
    {
        private readonly Action _onSuccess;
        private float _timeScale = 1f;

        public ShowAdvertisingRequest(string placement, Action onSuccess)
        {
            _onSuccess = onSuccess;
        }

        public void VideoOpened()
        {
            _timeScale = Time.timeScale;
            Time.timeScale = 0f;
        }

        public void VideoClosed()
        {
            Time.timeScale = _timeScale;
        }

        public void ShowSucces()
        {
            _onSuccess();
        }
    }
}
