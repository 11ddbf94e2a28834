using Assets.Scripts.Cutscene;

/// <summary>
/// A condition of a garden scenario: ActionManager calls Update every frame until it sets _state,
/// then the scenario goes on. ForceFinish (a skipped cutscene) passes it without a check.
/// </summary>
public abstract class ScConditionBase : CutsceneStep
{
    protected bool _state;

    public override void Begin()
    {
        _state = false;
    }

    public override void Tick()
    {
        Update();
        IsDone = _state;
    }

    public abstract void Update();
}
