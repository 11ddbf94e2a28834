/*
 * One day's cell in the daily bonus view. Init sets the day label and shows the countdown only on
 * the current day's cell. Once the reward is taken, it shows the check mark and locks the button.
 * Otherwise, a click plays the check mark and locks the button.
 */
using System;
using UnityEngine;

public class DailyBonusPreset : MonoBehaviour
{
    [SerializeField] private UIUpdater _timer;

    [SerializeField] private TMPro.TMP_Text _timerText;

    public RectTransform rewardsRoot = default;
    public TMPro.TextMeshProUGUI dayText = default;
    [SerializeField] public UnityEngine.UI.Button button = default;
    [SerializeField] private DG.Tweening.DOTweenAnimation checkMark = default;

    public void SetTimer(bool status)
    {
        _timer.gameObject.SetActive(status);
        if (status)
        {
            StartTimer();
        }
    }

    public void StartTimer()
    {
        if (_timer != null)
        {
            // Stopping first means that a repeated start replaces the running updater instead of
            // adding a second one.
            _timer.StopUpdater();
            _timer.StartUpdater(UpdateTimerText);
        }
    }

    public void AddListener(UnityEngine.Events.UnityAction action)
    {
        if (button != null)
        {
            button.onClick.AddListener(action);
        }
    }

    void UpdateTimerText()
    {
        var time = MonoSingleton<GameController>.Instance.DailyBonus.GetNextRewardTimeLeft();
        // Negative remaining time is clamped to zero, so the text never shows a negative time.
        time = time >= 0 ? time : 0;
        if (time >= 0)
        {
            // The value is in seconds: 5400 gives Hours 1 and Minutes 30 for the format string.
            TimeSpan timeSpan = new TimeSpan(0,0,time);
            string hoursText = Language.Get("TimerFormat.Hours", "Common");
            _timerText.text = string.Format(hoursText, timeSpan.Hours, timeSpan.Minutes);
        }
    }

    public void SetDayText(int dayId)
    {
        dayText.text = dayId.ToString();
    }

    public void OnButtonClick()
    {
        if (checkMark != null)
        {
            checkMark.gameObject.SetActive(true);
            checkMark.transform.localScale = Vector3.zero;
            checkMark.DORestartById("start");
        }
        button.interactable = false;
    }

    public void Init(int dayId, bool rewardReceived)
    {
        SetDayText(dayId);
        // CurrentDay is offset by one to match dayId. With CurrentDay 2, the timer appears on the
        // cell whose dayId is 3.
        int currentDay = MonoSingleton<GameController>.Instance.DailyBonus.CurrentDay + 1;
        SetTimer(dayId == currentDay);
        if (checkMark != null)
            checkMark.gameObject.SetActive(rewardReceived);
        if (button != null)
            button.interactable = !rewardReceived;
        if (!rewardReceived)
            AddListener(OnButtonClick);
    }
}
