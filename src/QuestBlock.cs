/*
 * Carries quest progress between the quest system and a save. UpdateData records the current
 * chapter, day and location index and lists quest save ids under two sub-blocks, Available and
 * Complete. ApplyData restores those statuses into a QuestsData, refreshes dependencies, then
 * picks the current chapter. If no sub-blocks have been saved, ApplyData does nothing, so the
 * chapter is not set either.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<QuestBlock>))]
public class QuestBlock
{
    [ExtendedDataMember("c")]
    public string CurrentChapter { get; set; }

    [ExtendedDataMember("i")]
    public int LocationIndex { get; set; }
    
    [ExtendedDataMember("d")]
    public int CurrentDay { get; set; }

    [ExtendedDataMember("s")]
    public List<QuestSubBlock> SubBlocks { get; set; }

    public void ApplyData(QuestsData data)
    {
        if (SubBlocks == null)
            return;

        // Statuses are restored before UpdateQuestDependencies so that dependency updates see the
        // loaded statuses.
        ApplyData(data, Quest.State.Available);
        ApplyData(data, Quest.State.Complete);

        QuestSystem.Instance.UpdateQuestDependencies(data);
        // A saved chapter missing from the data falls back to the default chapter and its saved
        // day is dropped.
        if (!data.Chapters.ContainsKey(CurrentChapter))
        {
            data.CurrentChaperId = QuestSystem.Instance.GetDefaultChapterId(data);
        }
        else
        {
            data.CurrentChaperId = CurrentChapter;
            data.Chapters[CurrentChapter].CurrentDayId = CurrentDay;
        }
    }

    public void UpdateData()
    {
        CurrentChapter = QuestSystem.Instance.CurrentChaperId;
        CurrentDay = QuestSystem.Instance.GetCurrentChapter().CurrentDayId;
        LocationIndex = QuestSystem.Instance.GetCurrentChapter().LocationIndex;

        if (SubBlocks == null)
        {
            // The two sub-blocks are created only on the first save. Quests in any other status
            // are never stored.
            SubBlocks = new List<QuestSubBlock>()
                            {
                                new QuestSubBlock() {State = Quest.State.Available, Quests = new List<int>()},
                                new QuestSubBlock() {State = Quest.State.Complete, Quests = new List<int>()}
                                
                            };
        }

        for (int i = 0; i < SubBlocks.Count; i++)
        {
            var sb = SubBlocks[i];
            UpdateData(sb);
        }
    }

    private void ApplyData(QuestsData data, Quest.State state)
    {
        var sb = SubBlocks.FirstOrDefault(x => x.State == state);

        if (sb == null)
            return;

        for (int i = 0; i < sb.Quests.Count; i++)
        {
            Quest quest;
            // Saved ids missing from QuestMapper leave quest null and are skipped.
            data.QuestMapper.TryGetValue(sb.Quests[i], out quest);
            if (quest != null)
            {
                quest.Status = state;
            }
        }
    }

    private void UpdateData(QuestSubBlock sb)
    {
        // The list is emptied and refilled from all quests each save.
        sb.Quests.Clear();
        foreach (var q in QuestSystem.Instance.AllQuests.Values)
        {
            if (q.Status == sb.State)
            {
                sb.Quests.Add(q.SaveId);
            }
        }
    }
}
