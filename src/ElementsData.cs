using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

/// <summary>
/// The shared element data of the levels: equal data (same type, same values) is kept once, so
/// every cell that needs it refers to the same asset.
/// </summary>
public class ElementsData : ScriptableObject
{
    private readonly List<BaseElementData> _elements = new List<BaseElementData>();

    /// <summary>
    /// The stored data equal to data; data itself is stored when there is none yet.
    /// </summary>
    public T GetElementData<T>(T data) where T : BaseElementData
    {
        string json = JsonUtility.ToJson(data);
        T found = _elements.Find(e => e.GetType() == data.GetType() && JsonUtility.ToJson(e) == json) as T;
        if (found == null)
        {
            _elements.Add(found = data);
        }
        return found;
    }
}
