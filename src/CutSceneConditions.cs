/// <summary>
/// Cut scene choice; values start at one, so default zero matches none.
/// </summary>
public enum CutSceneConditions
{
    InitialCutScene = 1,
    FinishCutScene = 2
}
