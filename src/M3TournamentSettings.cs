using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels the endless tournament mode picks from.
/// </summary>
public class M3TournamentSettings : ScriptableObject
{
    public List<int> levels = new List<int>();

    public List<int> GetAllLevels()
    {
        return new List<int>(levels);
    }
}
