using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized texts by key, from the tables under Resources/Languages. A key missing from its table
/// reads as the key itself.
/// </summary>
public static class Language
{
    /// <summary>
    /// One text table as shipped in Resources/Languages/&lt;name&gt;.json.
    /// </summary>
    public class Table : ScriptableObject
    {
        public List<Entry> entries = new List<Entry>();
    }

    [Serializable]
    public class Entry
    {
        public string key;
        public string value;
    }

    private static readonly Dictionary<string, Dictionary<string, string>> _tables = new Dictionary<string, Dictionary<string, string>>();

    public static string Get(string key, string table = "Common")
    {
        Dictionary<string, string> texts;
        if (!_tables.TryGetValue(table, out texts))
        {
            texts = new Dictionary<string, string>();
            Table asset = Resources.Load<Table>("Languages/" + table);
            if (asset != null)
            {
                foreach (Entry entry in asset.entries)
                    texts[entry.key] = entry.value;
            }
            _tables[table] = texts;
        }

        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
