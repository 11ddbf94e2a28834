using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using Match3Engine.FUE;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Runs the tutorial of a match-3 level (at most one is in progress) and, for the garden, the
    /// tutorials scheduled in the save.
    /// </summary>
    public class FUEController : MonoBehaviour
    {
        public const string COMPLETE_QUEST_FUE = "CompleteQuestFUE";

        public static FUEController fueInProgress;

        public void StartTutor(string key, FUEMechanic mechanic)
        {
            fueInProgress = this;
        }

        /// <summary>
        /// Plays the first scheduled garden tutorial (the cutscene of its name) unless a cutscene runs,
        /// and takes it off the schedule.
        /// </summary>
        public void ShowGardenSceneFUE()
        {
            SavesData saves = StorageController.Instance.SavesData;
            if (saves.ScheduledFUEs.Count == 0 || ActionManager.Instance.IsRunning)
            {
                return;
            }
            string fue = saves.ScheduledFUEs[0];
            saves.RemoveScheduledFUE(fue);
            ActionManager.Instance.TryPlayCutscene(fue, null);
        }

        public bool ShouldShowCompleteQuestFUE()
        {
            return StorageController.Instance.SavesData.ContainsScheduledFUE(COMPLETE_QUEST_FUE);
        }

        public void StopTutor()
        {
            if (fueInProgress == this)
            {
                fueInProgress = null;
            }
            Destroy(this);
        }
    }
}
