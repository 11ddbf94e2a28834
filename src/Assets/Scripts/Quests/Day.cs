using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// One day of a chapter: its quests.
    /// </summary>
    [Serializable]
    public class Day
    {
        public List<Quest> Quests = new List<Quest>();

        public bool IsAllQuestsCompleted()
        {
            return Quests.All(x => x.Status == Quest.State.Complete);
        }
    }
}
