using System;
using Match3Engine;

/// <summary>
/// A level's mode and promo key.
/// </summary>
[Serializable]
public class Match3LevelType
{
    public Match3Type match3Type;
    public string key;
}
