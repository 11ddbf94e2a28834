using System.Collections.Generic;

/// <summary>
/// Badge counts shown on the UI icons, by icon key. Units set them; the icons read them.
/// </summary>
public class UINotificationsController : BaseGameUnit
{
    private readonly Dictionary<string, int> _counts = new Dictionary<string, int>();

    /// <summary>
    /// Reads the badges whose sources only report on change (the roulette's free spins).
    /// </summary>
    public void Init()
    {
        GameController.Instance.Roulette.NotifyIconUpdated();
    }

    public void SetCount(string key, int count)
    {
        _counts[key] = count;
    }

    /// <summary>
    /// 0 for a key never set.
    /// </summary>
    public int GetCount(string key)
    {
        int count;
        return _counts.TryGetValue(key, out count) ? count : 0;
    }
}
