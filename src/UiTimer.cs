using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the seconds left of a countdown as h:mm:ss, refreshed every frame.
/// </summary>
public class UiTimer : MonoBehaviour
{
    [SerializeField] private TMP_Text _text;

    private Func<int> _secondsLeft;

    public void StartTimer(Func<int> secondsLeft)
    {
        _secondsLeft = secondsLeft;
        Update();
    }

    private void Update()
    {
        if (_secondsLeft != null)
        {
            _text.text = Format(_secondsLeft());
        }
    }

    public static string Format(int seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }
}
