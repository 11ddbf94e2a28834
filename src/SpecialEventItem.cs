using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using UnityEngine;

/// <summary>
/// One special event (an asset): the time it runs, its dialogs, the parts that carry its rules and the
/// conditions to enter it. It is started the first time it is available; its state is kept in a
/// SpecialEventSaveItem under its id (SpecialEventsController).
/// </summary>
public class SpecialEventItem : ScriptableObject
{
    public string id;

    /// <summary>
    /// The event's dialog, and the dialog that opens first while the player has not started the event
    /// (none: the event's dialog at once).
    /// </summary>
    public string popupName;
    public string startPopupName;

    public List<EventPart> Parts = new List<EventPart>();
    public List<ConditionNode> Conditions = new List<ConditionNode>();

    /// <summary>
    /// Unix seconds; the event runs from StartTime up to, not including, EndTime. An EndTime of 0 means
    /// no end (an untimed event).
    /// </summary>
    public int StartTime;
    public int EndTime;

    /// <summary>
    /// Set once the player has seen the event's introduction.
    /// </summary>
    public bool FueCompleted;

    private bool _started;
    private bool _userStarted;

    /// <summary>
    /// Raised whenever the event's progress changes.
    /// </summary>
    public event Action OnModelUpdate;

    public virtual bool IsAvailable()
    {
        int now = DateTimeUtils.GetCurrentTime();
        return now >= StartTime && (!IsTimedEvent() || now < EndTime);
    }

    public bool IsFueCompleted()
    {
        return FueCompleted;
    }

    public void CompleteFue()
    {
        FueCompleted = true;
        Save();
    }

    public bool IsTimedEvent()
    {
        return EndTime > 0;
    }

    public int GetSecondsLeft()
    {
        return Math.Max(0, EndTime - DateTimeUtils.GetCurrentTime());
    }

    public T GetPart<T>() where T : EventPart
    {
        return Parts.OfType<T>().FirstOrDefault();
    }

    public T GetCondition<T>() where T : ConditionNode
    {
        return Conditions.OfType<T>().FirstOrDefault();
    }

    public bool IsUserStartEvent()
    {
        return _userStarted;
    }

    public void OnUserStartEvent()
    {
        _userStarted = true;
        Save();
    }

    /// <summary>
    /// The event icon's click: the start dialog until the player has started the event, then the
    /// event's dialog.
    /// </summary>
    public virtual void OnIconClick()
    {
        string dialog = _userStarted || string.IsNullOrEmpty(startPopupName) ? popupName : startPopupName;
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(dialog, null, this);
    }

    public virtual void ApplyData(SpecialEventSaveItem eventItem)
    {
        _started = eventItem.GetValue(SpecialEventSaveKey.Started) == 1;
        _userStarted = eventItem.GetValue(SpecialEventSaveKey.UserStarted) == 1;
        FueCompleted |= eventItem.GetValue(SpecialEventSaveKey.FueCompleted) == 1;
    }

    public virtual void UpdateData(SpecialEventSaveItem eventItem)
    {
        eventItem.SetValue(SpecialEventSaveKey.Started, _started ? 1 : 0);
        eventItem.SetValue(SpecialEventSaveKey.UserStarted, _userStarted ? 1 : 0);
        eventItem.SetValue(SpecialEventSaveKey.FueCompleted, FueCompleted ? 1 : 0);
    }

    /// <summary>
    /// The event's state as the text kept under its id in the save, and back (none saved: null).
    /// </summary>
    public virtual string GetSaveData()
    {
        SpecialEventSaveItem saveItem = new SpecialEventSaveItem();
        UpdateData(saveItem);
        return Json.SerializeToString(saveItem);
    }

    public virtual void SetSaveData(string text)
    {
        ApplyData(text == null ? new SpecialEventSaveItem() : Json.Deserialize<SpecialEventSaveItem>(text));
    }

    /// <summary>
    /// Starts the event the first time it is available; a started event stays started in the save.
    /// </summary>
    public void TryStart()
    {
        if (!_started && IsAvailable())
        {
            OnStartEvent();
        }
    }

    protected virtual void OnStartEvent()
    {
        _started = true;
    }

    /// <summary>
    /// Writes the saves (the event's progress goes in with them) and tells the views.
    /// </summary>
    protected void Save()
    {
        StorageController.Instance.SaveAll();
        OnModelUpdate?.Invoke();
    }
}
