namespace Assets.Scripts.Quests
{
    public class QuestSystem
    {
    }
}
