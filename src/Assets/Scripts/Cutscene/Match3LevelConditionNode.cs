using Match3Engine;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// Met once the player has passed the given number of main match-3 levels.
    /// </summary>
    public class Match3LevelConditionNode : ConditionNode
    {
        public int levels;

        protected override int CountLeft()
        {
            // The saved level is the next one to play, so one less has been passed.
            return levels - (GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() - 1);
        }
    }
}
