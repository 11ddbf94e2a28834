using System;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

/// <summary>
/// Gives fresh copies of the board prefabs by name, from the prefab set of the current mode
/// (path/{mode}/{name}). items sets the colour id of the chip prefabs.
/// </summary>
public class ContentManager : ScriptableObject
{
    [Serializable]
    public class Item
    {
        public string name;
        public int id;
    }

    public string path = "Match3/Content/";
    public List<Item> items = new List<Item>();

    private Match3Type _type;

    public void UpdateContent(Match3Type type)
    {
        _type = type;
    }

    public T GetItem<T>(string itemName) where T : Component
    {
        T prefab = Resources.Load<T>(path + _type + "/" + itemName);
        Chip chip = prefab as Chip;
        Item item = items.Find(i => i.name == itemName);
        if (chip != null && item != null)
        {
            chip.Id = item.id;
        }
        return Instantiate(prefab);
    }
}
