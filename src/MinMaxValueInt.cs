using System;

/// <summary>
/// A range of whole numbers, both ends included.
/// </summary>
[Serializable]
public class MinMaxValueInt
{
    public int min;
    public int max;

    public int GetRandom()
    {
        return UnityEngine.Random.Range(min, max + 1);
    }
}
