using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The settings of one mini logic's mechanic, found by type in the module's MiniLogicSettings.
    /// </summary>
    public abstract class MiniLogicSet : ScriptableObject
    {
    }

    /// <summary>
    /// The chip ids collector cells take.
    /// </summary>
    public class CollectorMiniLogicSet : MiniLogicSet
    {
        public List<int> collectIds = new List<int>();
    }

    public class MiniLogicSettings : ScriptableObject
    {
        public List<MiniLogicSet> sets = new List<MiniLogicSet>();

        public T GetMiniLogicSet<T>() where T : MiniLogicSet
        {
            return sets.OfType<T>().FirstOrDefault();
        }
    }
}
