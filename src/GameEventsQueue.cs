/*
 * Runs game events one at a time. Enqueue stores events by name and skips a name already waiting
 * or running. Update, while the queue is activated and no cutscene is running, clears the current
 * event once it reports completion and starts the next one. The next one has the highest priority
 * value, with ties going to the smallest creation index. UI windows are notified when an event
 * starts and when one completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;

public class GameEventsQueue : BaseGameUnit
{
	/// <summary>
	/// Waiting events keyed by GetName, so names must be unique across every pending event.
	/// </summary>
	private Dictionary<string, BaseGameEvent> _dict = new Dictionary<string, BaseGameEvent>();

	private UIEventsArgs _geStarted = new UIEventsArgs
	{
		eventType = UIEventType.GameEventStarted
	};

	private UIEventsArgs _geCompleted = new UIEventsArgs
	{
		eventType = UIEventType.GameEventCompleted
	};

	private BaseGameEvent _currentEvent;

	private bool _activated;

	public bool IsActive
	{
		get
		{
			// Activation alone is not enough: it also needs an event in progress.
			return _activated && _currentEvent != null;
		}
		set
		{
			_activated = value;
		}
	}

	public void Enqueue(BaseGameEvent ge)
	{
		if (!IsExists(ge.GetName()))
		{
			_dict.Add(ge.GetName(), ge);
		}
	}

	public void Dequeue()
	{
		_currentEvent = GetNext();
		if (_currentEvent != null)
		{
			_currentEvent.Start();
			UIMainController.Instance.NotifyActiveWindows(_geStarted);
		}
	}

	public void Update()
	{
		if (!_activated)
		{
			return;
		}
		// Events do not advance while the action manager is running.
		if (MonoSingleton<ActionManager>.HasInstance && MonoSingleton<ActionManager>.Instance.IsRunning)
		{
			return;
		}
		TryDequeueCurrentWindow();
	}

	public void TryDequeueCurrentWindow()
	{
		// A completed event is cleared and the next one started in the same call, so there is no
		// idle frame between events.
		if (_currentEvent != null && _currentEvent.IsCompleted())
		{
			_currentEvent = null;
			UIMainController.Instance.NotifyActiveWindows(_geCompleted);
		}
		if (_currentEvent == null)
		{
			Dequeue();
		}
	}

	public override void OnGameReset()
	{
	}

	private bool IsExists(string name)
	{
		return (_currentEvent != null && name.Equals(_currentEvent.GetName())) || _dict.ContainsKey(name);
	}

	private BaseGameEvent GetNext()
	{
		if (_dict.Count == 0)
		{
			return null;
		}
		// Example: priorities 1, 3, 3 with indices 8, 5, 2 give priority 3, minIndex 2, so the
		// event created earliest among the highest ones wins.
		int priority = _dict.Values.Max((BaseGameEvent x) => x.GetPriorityValue());
		long minIndex = _dict.Values.Where((BaseGameEvent x) => x.GetPriorityValue() == priority).Min((BaseGameEvent x) => x.Index);
		BaseGameEvent result = _dict.Values.First((BaseGameEvent x) => x.Index == minIndex);
		_dict.Remove(result.GetName());
		return result;
	}
}
