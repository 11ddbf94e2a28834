using System.Collections.Generic;
using Assets.Scripts.Quests;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// Met once every listed quest is complete; an unknown quest counts as not complete.
    /// </summary>
    public class CompleteQuestConditionNode : ConditionNode
    {
        public List<string> quests = new List<string>();

        protected override int CountLeft()
        {
            return quests.FindAll(x => QuestSystem.Instance.GetQuestByName(x) == null || QuestSystem.Instance.GetQuestByName(x).Status != Quest.State.Complete).Count;
        }
    }
}
