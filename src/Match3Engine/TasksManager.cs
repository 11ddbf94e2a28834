/*
 * Builds a level's collection goals from its field data. It takes each goal with a positive count,
 * plus a lizard goal when the lizard settings ask for one, and sorts them with the highest
 * priority first. GetTargetsIds reduces that list to ids in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    [CreateAssetMenu(menuName = "Match3/TasksManager", fileName = "TasksManager")]
    public class TasksManager : ScriptableObject
    {
        public List<CollectingProgressData> GetTargetsList(Match3Level.FieldDataSO fd)
        {
            List<CollectingProgressData> list = new List<CollectingProgressData>();
            // Null field data gives an empty list instead of an error.
            if (fd == null)
            {
                return list;
            }
            for (int i = 0; i < fd.goals.Length; i++)
            {
                Match3Level.Goal goal = fd.goals[i];
                // Null goals and goals with a count of 0 or below are skipped, so they never
                // appear as targets.
                if (goal != null && goal.count > 0)
                {
                    list.Add(new CollectingProgressData
                    {
                        id = goal.colorId,
                        need = goal.count,
                        collected = 0,
                        collectedNow = 0,
                        priority = goal.goalPriority
                    });
                }
            }
            if (fd.lizardSettings != null && fd.lizardSettings.count > 0)
            {
                list.Add(new CollectingProgressData
                {
                    id = (int)ChipColor.Lizard,
                    need = fd.lizardSettings.count,
                    collected = 0,
                    collectedNow = 0,
                    priority = fd.lizardSettings.goalPriority
                });
            }
            // Sorts by descending priority, so priority 3 comes before priority 1. List.Sort is
            // not stable, so goals with equal priority may change order.
            list.Sort((CollectingProgressData x, CollectingProgressData y) => y.priority.CompareTo(x.priority));
            return list;
        }

        public List<int> GetTargetsIds(Match3Level.FieldDataSO fd)
        {
            List<int> list = new List<int>();
            List<CollectingProgressData> targetsList = this.GetTargetsList(fd);
            foreach (CollectingProgressData collectingProgressData in targetsList)
            {
                list.Add(collectingProgressData.id);
            }
            return list;
        }
    }
}
