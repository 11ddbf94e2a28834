using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The special events of the current profile, and lookup of their parts by type. The events come from the game
/// server as a JSON list of entries: "type" (the event's class), its fields, "parts" (each with its "type" and
/// fields) and "data" (read by the event). Each event is started the first time it is available.
/// </summary>
public class SpecialEventsController : BaseGameUnit, IUpdateableUnit
{
    /// <summary>
    /// The events shipped with the game (Resources), used while the server gives none.
    /// </summary>
    public const string DATA_PATH = "SpecialEvents";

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
    /// Asks the game server for the profile's events. Without an answer (offline) the shipped events stand in.
    /// </summary>
    public void ReloadFromServer()
    {
        GameServer.Instance.Request("specialEvents", null, response => Load(response ?? Resources.Load<TextAsset>(DATA_PATH).text));
    }

    /// <summary>
    /// Drops the events of the previous profile; ReloadFromServer brings the new profile's.
    /// </summary>
    public void Reset()
    {
        _events.Clear();
    }

    public void Update()
    {
        foreach (SpecialEventItem item in _events.ToList())
        {
            item.TryStart();
        }
    }

    /// <summary>
    /// Writes each event's state, as text by event id (SpecialEventsBlock).
    /// </summary>
    public void UpdateData(Dictionary<string, string> data)
    {
        foreach (SpecialEventItem item in _events)
        {
            SpecialEventSaveItem saveItem = new SpecialEventSaveItem();
            item.UpdateData(saveItem);
            data[item.Id] = Json.SerializeToString(saveItem);
        }
    }

    private void Load(string text)
    {
        Dictionary<string, string> saved = StorageController.Instance.SavesData.SpecialEvents.Data;
        _events.Clear();
        foreach (JObject entry in JArray.Parse(text))
        {
            SpecialEventItem item = Create<SpecialEventItem>(entry);
            foreach (JObject partEntry in entry["parts"] ?? new JArray())
            {
                EventPart part = Create<EventPart>(partEntry);
                part.EventItem = item;
                item.Parts.Add(part);
            }
            item.ReadData(entry["data"]?.ToString());
            string state;
            item.ApplyData(saved != null && saved.TryGetValue(item.Id, out state) ? Json.Deserialize<SpecialEventSaveItem>(state) : new SpecialEventSaveItem());
            _events.Add(item);
        }
    }

    private static T Create<T>(JObject entry) where T : ScriptableObject
    {
        T item = (T)ScriptableObject.CreateInstance(Type.GetType((string)entry["type"], true));
        JsonUtility.FromJsonOverwrite(entry.ToString(), item);
        return item;
    }
}
