using Match3Engine;

namespace Christmas2019
{
    /// <summary>
    /// Gives the Christmas event its points for each match-3 level won while it runs.
    /// </summary>
    public class ChristmasPointsPart : Match3TaskLogicEventPart
    {
        public int pointsForWin;

        public override void OnLevelWasFinished(LevelFinishData levelFinishData)
        {
            if (levelFinishData.win)
            {
                ((ChristmasEventItem)EventItem).AddPoints(pointsForWin);
            }
        }
    }
}
