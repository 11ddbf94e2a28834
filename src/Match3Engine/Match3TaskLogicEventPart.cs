using System.Collections;
using Match3Level;

namespace Match3Engine
{
    /// <summary>
    /// The level rules a special event adds while it runs (when enabled); the hooks do nothing
    /// unless the event overrides them.
    /// </summary>
    public abstract class Match3TaskLogicEventPart : EventPart, IMatch3TaskLogicHandler
    {
        protected CollectLevelLogic Logic { get; private set; }

        public virtual int Priority
        {
            get { return 0; }
        }

        public virtual bool IsEnabled()
        {
            return true;
        }

        /// <summary>
        /// Called with the level's board data before the board is built.
        /// </summary>
        public virtual void PrepareField(FieldDataSO fd)
        {
        }

        public void Init(CollectLevelLogic logic)
        {
            Logic = logic;
        }

        public virtual void StartLevel()
        {
        }

        public virtual IEnumerator FinishLevel()
        {
            yield break;
        }

        public virtual void OnLevelWasFinished(LevelFinishData levelFinishData)
        {
        }

        public virtual IEnumerator OnStartFieldProcessesFinished()
        {
            yield break;
        }
    }
}
