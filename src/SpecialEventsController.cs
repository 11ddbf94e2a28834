using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// The special events of the current profile, and lookup of their parts by type. The events ship
/// in Resources/SpecialEvents; each is started the first time it is available and keeps its state in the
/// save's SpecialEventsBlock under its id, taken from the running events at each save.
/// </summary>
public class SpecialEventsController : BaseGameUnit, IUpdateableUnit
{
    public const string DATA_PATH = "SpecialEvents";

    /// <summary>
    /// The shipped events, each with its parts and conditions.
    /// </summary>
    public class Data : ScriptableObject
    {
        public List<SpecialEventItem> events = new List<SpecialEventItem>();
    }

    private readonly List<SpecialEventItem> _events = new List<SpecialEventItem>();

    public List<T> GetParts<T>()
    {
        return _events.SelectMany(x => x.Parts).OfType<T>().ToList();
    }

    public List<T> GetParts<T>(Func<T, bool> match)
    {
        return _events.SelectMany(x => x.Parts).OfType<T>().Where(match).ToList();
    }

    public SpecialEventItem GetSpecialItemById(string id)
    {
        return _events.FirstOrDefault(x => x.id == id);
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
    /// The unit is made with the game: the shipped events come in at once.
    /// </summary>
    public override void OnGameReset()
    {
        Reset();
    }

    /// <summary>
    /// Drops the events of the previous profile and loads the shipped ones (a fresh copy each time)
    /// with the current save's progress; ReloadFromServer brings the new profile's.
    /// </summary>
    public void Reset()
    {
        _events.ForEach(x => x.GetPart<IconPart>()?.ShowIcon(false));
        _events.Clear();
        Data data = Resources.Load<Data>(DATA_PATH);
        if (data == null)
        {
            return;
        }
        SavesData save = StorageController.Instance.SavesData;
        Dictionary<string, string> saved = save == null || save.SpecialEvents == null ? null : save.SpecialEvents.Data;
        foreach (SpecialEventItem asset in data.events)
        {
            SpecialEventItem item = UnityEngine.Object.Instantiate(asset);
            foreach (EventPart part in item.Parts)
            {
                part.EventItem = item;
                part.OnInit();
            }
            item.SetSaveData(saved != null && saved.TryGetValue(item.id, out string text) ? text : null);
            _events.Add(item);
        }
    }

    /// <summary>
    /// Starts the events that have become available; an event's icon is on the game screen while it runs.
    /// </summary>
    public void Update()
    {
        foreach (SpecialEventItem item in _events.ToList())
        {
            item.TryStart();
            item.GetPart<IconPart>()?.ShowIcon(item.IsAvailable());
        }
    }

    /// <summary>
    /// Writes each event's state, as text by event id (SpecialEventsBlock).
    /// </summary>
    public void UpdateData(Dictionary<string, string> data)
    {
        foreach (SpecialEventItem item in _events)
        {
            data[item.id] = item.GetSaveData();
        }
    }
}
