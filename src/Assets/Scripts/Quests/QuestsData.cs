namespace Assets.Scripts.Quests
{
    public class QuestsData
    {
    }
}
