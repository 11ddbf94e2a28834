/*
 * An event at Highest priority that starts the quest system's zero quests and is done once the
 * action manager stops running.
 */
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;

public class RunZeroQuestsGameEvent : BaseGameEvent
{
	public RunZeroQuestsGameEvent()
		: base(GameEventsPriority.Highest)
	{
	}

	public override string GetName()
	{
		return "runzeroquests";
	}

	public override bool IsCompleted()
	{
		return !MonoSingleton<ActionManager>.Instance.IsRunning;
	}

	public override void Start()
	{
		MonoSingleton<QuestSystem>.Instance.RunZeroQuests();
	}
}
