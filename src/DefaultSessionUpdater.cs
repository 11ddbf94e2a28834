using Match3Engine;
using UnityEngine;

/// <summary>
/// Every frame: gravity, the chips' movement, the generators, then the automatic matching.
/// </summary>
public class DefaultSessionUpdater : IUpdater
{
    public void Update()
    {
        FieldAssistant field = FieldAssistant.Instance;
        field.GravityUpdate();
        field.FieldUpdate(Time.deltaTime);
        field.SpawnerUpdate();
        SessionAssistant.Instance.OnAutoMatchUpdate();
    }
}
