using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;

/// <summary>
/// A day of a quest chapter: the quests it holds.
/// </summary>
public class Day
{
    public List<Quest> Quests = new List<Quest>();

    public bool IsAllQuestsCompleted()
    {
        return Quests.All(x => x.Status == Quest.State.Complete);
    }
}
