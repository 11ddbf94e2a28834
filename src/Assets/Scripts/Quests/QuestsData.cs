using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// The quest config (chapters of days of quests, and event packs) with the lookups built from it
    /// by Init.
    /// </summary>
    public class QuestsData : ScriptableObject
    {
        public string DefaultChapter;

        public List<Chapter> chapters = new List<Chapter>();

        public List<EventPack> eventPacks = new List<EventPack>();

        public Dictionary<string, Chapter> Chapters { get; } = new Dictionary<string, Chapter>();

        public string CurrentChaperId { get; set; }

        /// <summary>
        /// Every quest, chapters first and in config order, then the event packs'.
        /// </summary>
        public Dictionary<string, Quest> Quests { get; } = new Dictionary<string, Quest>();

        public Dictionary<int, Quest> QuestMapper { get; } = new Dictionary<int, Quest>();

        public Dictionary<string, EventPack> EventPacks { get; } = new Dictionary<string, EventPack>();

        /// <summary>
        /// A repeated quest id or save id throws.
        /// </summary>
        public void Init()
        {
            foreach (Chapter chapter in chapters)
            {
                Chapters.Add(chapter.Id, chapter);
                foreach (Day day in chapter.Days)
                {
                    foreach (Quest quest in day.Quests)
                    {
                        quest.Day = day;
                        Add(quest);
                    }
                }
            }
            foreach (EventPack pack in eventPacks)
            {
                EventPacks.Add(pack.Id, pack);
                pack.EventPackQuests = new Dictionary<string, Quest>();
                foreach (Quest quest in pack.Quests)
                {
                    quest.EventsQuest = true;
                    pack.EventPackQuests.Add(quest.Id, quest);
                    Add(quest);
                }
            }
        }

        private void Add(Quest quest)
        {
            Quests.Add(quest.Id, quest);
            QuestMapper.Add(quest.SaveId, quest);
        }
    }
}
