using Assets.Scripts.Cutscene;

/// <summary>
/// An action of a garden scenario, a step that ActionManager runs: Start when the step begins, then
/// the step waits until the action calls Finish. ForceFinish (a skipped cutscene) ends it at once.
/// The steps sit on the scenario's prefab, outside the scene, so the engine never sends Start itself.
/// </summary>
public abstract class ScActionBase : CutsceneStep
{
    public override void Begin()
    {
        Start();
    }

    /// <summary>
    /// Does nothing here: an action with no work of its own at start waits for its ForceFinish.
    /// </summary>
    public virtual void Start()
    {
    }

    protected void Finish()
    {
        IsDone = true;
    }
}
