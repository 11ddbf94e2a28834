using System.Collections.Generic;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// The quest content of a scene: its chapters by id, the current one, and every quest by save
    /// id (QuestBlock restores statuses through it).
    /// </summary>
    public class QuestsData
    {
        public Dictionary<string, Chapter> Chapters = new Dictionary<string, Chapter>();

        public string CurrentChaperId;

        public Dictionary<int, Quest> QuestMapper = new Dictionary<int, Quest>();
    }
}
