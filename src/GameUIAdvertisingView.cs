/*
 * Shows or hides an advertising entry button from its placement's state, with a countdown label
 * while the placement is capped. UpdateState makes the choice. An unavailable placement hides the
 * button and subscribes once to OnAvailableEvent, whose handler reruns UpdateState. An available
 * placement with segments either shows the localized label when some segment product is usable, or
 * starts a timer that ticks the countdown. OnDestroy stops the timer and detaches the
 * subscription.
 */
using System;
using Metagame;
using SpecialEvents.Advertising;
using TMPro;
using TriggerOffers;
using UnityEngine;

public class GameUIAdvertisingView : View
{
    [SerializeField] private AdvertisingPlacementDataResource _eventContext;
    [SerializeField] private UIUpdater _updater;
    [SerializeField] public string _textViewKey;
    [SerializeField] public TMP_Text _textView;

    private bool _modelUpdateSubscribed;

    private void OnDestroy()
    {
        OnHideView();
        if (_modelUpdateSubscribed)
        {
            _eventContext.GetSource().OnAvailableEvent -= OnAvailableEventHandler;
        }
    }

    public void ShowDetailsWindow()
    {
        var placement = _eventContext.GetSource();
        // The details dialog opens only while the placement is not capped.
        if (!placement.Data.Capable.Capped())
        {
            ManagerLocator.Get<IDialogManager>().Open<AdvertisingDialog>("AdvertisingDialog");
        }
    }

    public void UpdateState()
    {
        var placement = _eventContext.GetSource();

        if (placement.Available)
        {
            var segment = placement.GetSegmentUnits();
            if (0 < segment.Length)
            {
                if (!placement.Data.Capable.Capped())
                {
                    _textView.text = Language.Get(_textViewKey);
                    var available = false;
                    // The loop stops at the first segment whose product is cached and not capped;
                    // the button shows only if such a segment exists.
                    for (var i = 0; i < segment.Length && !available; i++)
                    {
                        available = segment[i].Product.Cached() && !segment[i].Product.Capped();
                    }
                    SetActive(available);
                }
                else
                {
                    _updater.StopUpdater();
                    // Any running timer is stopped first, so repeated UpdateState calls leave only
                    // one countdown ticking.
                    _updater.StartUpdater(OnCapTimerUpdate, 1);
                    SetActive(true);
                }
            }
            else
            {
                SetActive(false);
            }
        }
        else
        {
            if (!_modelUpdateSubscribed)
            {
                // The flag is false in this branch, so this sets it true and the handler is
                // attached only once; OnDestroy relies on it to detach.
                _modelUpdateSubscribed = !_modelUpdateSubscribed;
                placement.OnAvailableEvent += OnAvailableEventHandler;
            }
            SetActive(false);
        }
    }

    private void OnHideView()
    {
        _updater.StopUpdater();
    }

    private void OnAvailableEventHandler(bool status)
    {
        UpdateState();
    }

    private void OnCapTimerUpdate()
    {
        var timeLeft = _eventContext.GetSource().Data.Capable.GetTimeLeft();
        var ts = new TimeSpan(0, 0, timeLeft);
        // Under one hour the label shows mm:ss, otherwise h:mm:ss: 125 seconds gives 02:05 and
        // 3725 gives 1:02:05.
        _textView.text = ts.Hours <= 0 ? $"{ts.Minutes:00}:{ts.Seconds:00}" : $"{ts.Hours:0}:{ts.Minutes:00}:{ts.Seconds:00}";

        // At zero or below, the timer stops and the label returns to the localized text.
        if (0 >= timeLeft)
        {
            _updater.StopUpdater();
            OnCapTimerFinished();
        }
    }

    private void OnCapTimerFinished()
    {
        _textView.text = Language.Get(_textViewKey);
    }

    private void SetActive(bool status)
    {
        if (gameObject.activeSelf != status)
        {
            gameObject.SetActive(status);
        }
    }
}
