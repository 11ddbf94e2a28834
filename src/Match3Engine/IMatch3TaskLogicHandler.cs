using System;
using System.Collections;

namespace Match3Engine
{
    /// <summary>
    /// A part of the level's rules told about its start and finish. Handlers are sorted by
    /// descending Priority.
    /// </summary>
    public interface IMatch3TaskLogicHandler : IComparable<IMatch3TaskLogicHandler>
    {
        int Priority { get; }

        void Init(CollectLevelLogic logic);

        void StartLevel();

        /// <summary>
        /// Runs to its end before the result is reported.
        /// </summary>
        IEnumerator FinishLevel();

        void OnLevelWasFinished(LevelFinishData levelFinishData);

        /// <summary>
        /// Runs once the new board has settled after the level's start.
        /// </summary>
        IEnumerator OnStartFieldProcessesFinished()
        {
            yield break;
        }

        int IComparable<IMatch3TaskLogicHandler>.CompareTo(IMatch3TaskLogicHandler other)
        {
            return other.Priority.CompareTo(Priority);
        }
    }
}
