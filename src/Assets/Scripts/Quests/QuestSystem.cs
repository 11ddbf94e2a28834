using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// The quests of the game. The config is read on first use, with the current save's quest block
    /// applied; Reset drops it so the next use reads it again.
    /// </summary>
    public class QuestSystem : MonoSingleton<QuestSystem>
    {
        public const string DATA_PATH = "Quests";

        private QuestsData _data;

        public bool IsInitialized
        {
            get { return _data != null; }
        }

        private QuestsData Data
        {
            get
            {
                if (_data == null)
                {
                    Load();
                }
                return _data;
            }
        }

        public Dictionary<string, Quest> AllQuests
        {
            get { return Data.Quests; }
        }

        public Dictionary<string, EventPack> EventPacks
        {
            get { return Data.EventPacks; }
        }

        public string CurrentChaperId
        {
            get { return Data.CurrentChaperId; }
        }

        public Chapter GetCurrentChapter()
        {
            return Data.Chapters[Data.CurrentChaperId];
        }

        public Quest GetQuestByName(string id)
        {
            Quest quest;
            Data.Quests.TryGetValue(id, out quest);
            return quest;
        }

        /// <summary>
        /// The config's default chapter, or its first one.
        /// </summary>
        public string GetDefaultChapterId(QuestsData data)
        {
            return string.IsNullOrEmpty(data.DefaultChapter) ? data.chapters[0].Id : data.DefaultChapter;
        }

        /// <summary>
        /// A not yet available quest becomes available once its required quests are complete and,
        /// for a chapter quest, its day has come.
        /// </summary>
        public void UpdateQuestDependencies(QuestsData data)
        {
            foreach (Quest quest in data.Quests.Values)
            {
                if (quest.Status == Quest.State.NotAvailable && IsDayReached(data, quest)
                    && quest.Requires.All(x => data.Quests.ContainsKey(x) && data.Quests[x].Status == Quest.State.Complete))
                {
                    quest.Status = Quest.State.Available;
                }
            }
        }

        /// <summary>
        /// After a quest completes: unlocks what waited for it and starts the zero quests among them.
        /// </summary>
        public void RefreshQuests()
        {
            UpdateQuestDependencies(Data);
            TryRunZeroQuests();
        }

        /// <summary>
        /// Starts every available quest that costs nothing, in config order.
        /// </summary>
        public void RunZeroQuests()
        {
            foreach (Quest quest in Data.Quests.Values.Where(x => x.Status == Quest.State.Available && x.Price == 0).ToList())
            {
                quest.Start();
            }
        }

        /// <summary>
        /// Runs the zero quests unless a cutscene is playing or the garden is covered (match-3).
        /// </summary>
        public void TryRunZeroQuests()
        {
            ActionManager actions = MonoSingleton<ActionManager>.Instance;
            if (!actions.IsRunning && !actions.IsCutSceneOpen)
            {
                RunZeroQuests();
            }
        }

        public void Reset()
        {
            _data = null;
        }

        private void Load()
        {
            _data = Instantiate(Resources.Load<QuestsData>(DATA_PATH));
            _data.Init();
            _data.CurrentChaperId = GetDefaultChapterId(_data);
            StorageController storage = MonoSingleton<StorageController>.Instance;
            QuestBlock block = storage.SavesData == null ? null : storage.SavesData.GetCurrentQuestBlock();
            if (block != null)
            {
                block.ApplyData(_data);
            }
            UpdateQuestDependencies(_data);
        }

        private static bool IsDayReached(QuestsData data, Quest quest)
        {
            foreach (Chapter chapter in data.chapters)
            {
                int day = chapter.Days.IndexOf(quest.Day);
                if (day >= 0)
                {
                    return day <= chapter.CurrentDayId;
                }
            }
            return true;
        }
    }
}
