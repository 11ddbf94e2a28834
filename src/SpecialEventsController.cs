using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The special events of the current profile, and lookup of their parts by type.
/// </summary>
public class SpecialEventsController : BaseGameUnit
{
    private readonly List<SpecialEventItem> _events = new List<SpecialEventItem>();

    public List<T> GetParts<T>()
    {
        return _events.SelectMany(x => x.Parts).OfType<T>().ToList();
    }

    public List<T> GetParts<T>(Func<T, bool> match)
    {
        return _events.SelectMany(x => x.Parts).OfType<T>().Where(match).ToList();
    }

    /// <summary>
    /// Asks the game server for the profile's events. Without an answer (offline) the current
    /// events stay; the special-events work reads the answer into the list.
    /// </summary>
    public void ReloadFromServer()
    {
        GameServer.Instance.Request("specialEvents", null, null);
    }

    /// <summary>
    /// Drops the events of the previous profile; ReloadFromServer brings the new profile's.
    /// </summary>
    public void Reset()
    {
        _events.Clear();
    }
}
