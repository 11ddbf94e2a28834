/*
 * A queued event at Highest priority that plays the cutscene named by the quest name and is done
 * once the action manager stops running.
 */
using System;
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;

public class RunQuestGameEvent : BaseGameEvent
{
	private string _questName;

	private Action _startAction;

	public RunQuestGameEvent(string questName, Action startAction = null)
		: base(GameEventsPriority.Highest)
	{
		_questName = questName;
		_startAction = startAction;
	}

	public override string GetName()
	{
		return _questName;
	}

	public override bool IsCompleted()
	{
		return !MonoSingleton<ActionManager>.Instance.IsRunning;
	}

	public override void Start()
	{
		// The optional start action is only invoked from the quest callback given as the last
		// argument.
		MonoSingleton<ActionManager>.Instance.TryPlayCutscene(_questName, null, null, delegate(Quest quest)
		{
			if (_startAction != null)
			{
				_startAction();
			}
		});
	}
}
