using System;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;

namespace Assets.Scripts.Quests
{
    /// <summary>
    /// A garden quest of a chapter's day (or of an event pack). Starting it plays its cutscene; when
    /// the cutscene ends the quest is complete. Its saves group quests by state.
    /// </summary>
    [Serializable]
    public class Quest
    {
        /// <summary>
        /// Available and Complete are the saved states (their values are written to the save);
        /// the others reload as NotAvailable.
        /// </summary>
        public enum State
        {
            Available,
            Complete,
            NotAvailable,
            InProgress
        }

        public string Id;

        public int SaveId;

        /// <summary>
        /// Stars it costs; zero quests start by themselves.
        /// </summary>
        public int Price;

        public bool EventsQuest;

        /// <summary>
        /// Ids of the quests that must be complete before this one is available.
        /// </summary>
        public List<string> Requires = new List<string>();

        /// <summary>
        /// Markers handled on completion ("NEXTDAY" moves the chapter to its next day).
        /// </summary>
        public List<string> QuestsOnFinish = new List<string>();

        /// <summary>
        /// Name of the cutscene played to finish the quest.
        /// </summary>
        public string ActionsOnFinish;

        /// <summary>
        /// Building put up over DurationTotal seconds from the start, if any.
        /// </summary>
        public string TimedBuilding;

        public int DurationTotal;

        [NonSerialized]
        private Day _day;

        private int _startTime;

        public Quest(Day day)
        {
            _day = day;
            Status = State.NotAvailable;
        }

        public State Status { get; set; }

        public Day Day
        {
            get { return _day; }
            set { _day = value; }
        }

        /// <summary>
        /// Unix time the timed building is done; 0 when the quest has not started or is not timed.
        /// </summary>
        public int GetEndTime()
        {
            return _startTime == 0 || DurationTotal == 0 ? 0 : _startTime + DurationTotal;
        }

        /// <summary>
        /// A quest already running or complete is left alone.
        /// </summary>
        public void Start()
        {
            if (Status == State.InProgress || Status == State.Complete)
            {
                return;
            }
            Status = State.InProgress;
            _startTime = DateTimeUtils.GetCurrentTime();
            MonoSingleton<ActionManager>.Instance.TryPlayCutscene(ActionsOnFinish, this);
        }

        /// <summary>
        /// Unlocks the quests that waited for this one and starts the zero quests among them.
        /// </summary>
        public void OnQuestCompleted()
        {
            MonoSingleton<QuestSystem>.Instance.RefreshQuests();
        }
    }
}
