namespace Assets.Scripts.Quests
{
    /// <summary>
    /// A garden quest; its saves group quests by state.
    /// </summary>
    public class Quest
    {
        public enum State
        {
            Available,
            Complete
        }
    }
}
