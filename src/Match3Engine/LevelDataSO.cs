using Match3Engine.DCS;
using Match3Engine.FUE;
using Match3Level;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A level: its board (fieldData, set by Match3Module from the level's field asset), the
    /// moves allowed (steps), difficulty sets, tutorial and release date.
    /// </summary>
    public class LevelDataSO : ScriptableObject
    {
        public FieldDataSO fieldData;
        public int steps;
        public string levelDate;
        public LevelDCSettings dcsData;
        public FUEMechanic fueData;
    }
}
