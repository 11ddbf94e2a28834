/*
 * A queued event that runs a callback, either at once or, when a condition is given, on the first
 * frame the condition returns true.
 */
using System;
using System.Collections;

public class MakeActionGameEvent : BaseGameEvent
{
	private Action _action;

	private Func<bool> _condition;

	public MakeActionGameEvent(Action action, Func<bool> condition = null, GameEventsPriority priority = GameEventsPriority.Normal)
		: base(priority)
	{
		_action = action;
		_condition = condition;
	}

	/// <summary>
	/// The name is constant, so only one such event can be waiting in a name-keyed queue at a time.
	/// </summary>
	public override string GetName()
	{
		return "MakeActionGameEvent";
	}

	public override bool IsCompleted()
	{
		// Always true, so a queue moves on right after Start, even while the condition coroutine
		// is still polling.
		return true;
	}

	public override void Start()
	{
		if (_action == null)
		{
			return;
		}
		if (_condition == null)
		{
			_action();
			_action = null;
		}
		else
		{
			MonoSingleton<GameController>.Instance.StartCoroutine(ConditionCheck());
		}
	}

	private IEnumerator ConditionCheck()
	{
		while (!_condition())
		{
			// Checks the condition again on each frame.
			yield return 0;
		}
		_action();
		_action = null;
		_condition = null;
	}
}
