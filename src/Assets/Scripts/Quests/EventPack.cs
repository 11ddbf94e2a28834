using System;
using System.Collections.Generic;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// The quests of a special event, by id.
    /// </summary>
    [Serializable]
    public class EventPack
    {
        public string Id;

        public List<Quest> Quests = new List<Quest>();

        [NonSerialized]
        public Dictionary<string, Quest> EventPackQuests;
    }
}
