using Match3Engine;
using UnityEngine;

/// <summary>
/// Ticks each part at its own fixed rate (times per second), so a PvP board runs at the same
/// pace on every device; the chips' movement gets the time since its last tick.
/// </summary>
public class ControlledSessionUpdater : IUpdater
{
    private readonly float[] _periods;
    private readonly float[] _elapsed = new float[4];

    public ControlledSessionUpdater(float gravityFrequency, float fieldFrequency, float spawnerFrequency, float autoMatchFrequency)
    {
        _periods = new[] {1f / gravityFrequency, 1f / fieldFrequency, 1f / spawnerFrequency, 1f / autoMatchFrequency};
    }

    public void Update()
    {
        FieldAssistant field = FieldAssistant.Instance;
        if (Due(0))
        {
            field.GravityUpdate();
        }
        float fieldTime = _elapsed[1] + Time.deltaTime;
        if (Due(1))
        {
            field.FieldUpdate(fieldTime);
        }
        if (Due(2))
        {
            field.SpawnerUpdate();
        }
        if (Due(3))
        {
            SessionAssistant.Instance.OnAutoMatchUpdate();
        }
    }

    /// <summary>
    /// Adds the frame time to the part's clock; true (and the clock restarts) once its period
    /// has passed.
    /// </summary>
    private bool Due(int part)
    {
        _elapsed[part] += Time.deltaTime;
        if (_elapsed[part] < _periods[part])
        {
            return false;
        }
        _elapsed[part] = 0f;
        return true;
    }
}
