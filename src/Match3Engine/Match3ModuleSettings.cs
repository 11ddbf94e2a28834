using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Module-wide match-3 settings: tutorials on or off, how many main levels exist, the keys and
    /// coins a won level gives, and the modes whose progress is kept (each starting at its level).
    /// </summary>
    public class Match3ModuleSettings : ScriptableObject
    {
        [Serializable]
        public class Match3Item
        {
            public Match3Type type;
            public string promoType = "";
            public int level = 1;
        }

        public bool disableFUE;
        public int PlayableLevelsLimit;
        public int completeLevelKeys;
        public int completeLevelCoins;
        public List<Match3Item> match3List = new List<Match3Item>();
    }
}
