using UnityEngine;

namespace Assets.Scripts.Core
{
    /// <summary>
    /// Holds the player's save (SavesData) and keeps it as JSON text in the engine's PlayerPrefs
    /// (through GlobalStorageController's LocalStorage). ReadAll loads and repairs it once the
    /// managers exist; SaveAll refreshes it from the running game and writes it.
    /// </summary>
    public class StorageController : MonoSingleton<StorageController>
    {
        public SavesData SavesData;

        private int _lastSessionTime;

        /// <summary>
        /// True once ReadAll has run; nothing is saved before, so an empty profile never replaces
        /// the stored one.
        /// </summary>
        public bool isReady { get; private set; }

        /// <summary>
        /// Null until the save is read.
        /// </summary>
        public ProgressData Progress
        {
            get { return SavesData != null ? SavesData.Progress : null; }
        }

        public IAPHistory IAPHistory
        {
            get { return SavesData.IAPHistoryBlock; }
        }

        protected override void Init()
        {
            base.Init();
            // The save lives as long as the game, across scene loads.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Uses the SavesData already set (a profile taken from elsewhere, see
        /// GameController.ResetProgress), else the stored save, else a new one; then fills its
        /// missing blocks. GameManager's managers must be loaded first (Fix reads the energy
        /// manager).
        /// </summary>
        public void ReadAll()
        {
            if (SavesData == null)
            {
                SavesData = GlobalStorageController.Instance.LocalStorage.GetLocalSaves() ?? new SavesData();
            }
            SavesData.Fix();
            // A profile never saved has no earlier session, so no time away is counted.
            _lastSessionTime = Progress.SaveTime > 0 ? Progress.SaveTime : DateTimeUtils.GetCurrentTime();
            isReady = true;
            LogSave("Save read");
        }

        /// <summary>
        /// Refreshes the save from the game (SavesData.Update) and writes it. endSession is passed
        /// when the app is suspended: the text then goes to disk at once and the session counts as
        /// ended now (GetLastSessionTime).
        /// </summary>
        public void SaveAll(bool endSession = false)
        {
            if (!isReady)
            {
                return;
            }
            SavesData.Update();
            GlobalStorageController.Instance.LocalStorage.SetLocalSaves(SavesData, endSession);
            if (endSession)
            {
                _lastSessionTime = Progress.SaveTime;
                LogSave("Save written");
            }
        }

        private void LogSave(string what)
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogFormat("{0}: LastScene {1}, SignInCount {2}, SaveTime {3}", what, SavesData.LastScene, Progress.SignInCount, Progress.SaveTime);
            }
        }

        /// <summary>
        /// Unix time the previous session ended: the save time read by ReadAll (the read time for
        /// a profile never saved), moved on each time the app is suspended.
        /// </summary>
        public int GetLastSessionTime()
        {
            return _lastSessionTime;
        }

        /// <summary>
        /// Restores the current scene's buildings (the Island blocks in the scene "Island").
        /// </summary>
        public void ApplyLocationProgress()
        {
            SavesData.GetCurrentLocationBlock().ApplyData();
        }

        /// <summary>
        /// Unlocks in the journal what the saved journal block lists.
        /// </summary>
        public void ApplyJournalProgress()
        {
            MonoSingleton<GameController>.Instance.Journal.ApplyProgress(SavesData.JournalBlock);
        }

        /// <summary>
        /// As on pause (GameController.OnApplicationPause), only a started game is saved, since
        /// SavesData.Update reads the scene's characters, buildings and quests.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (MonoSingleton<GameController>.HasInstance && MonoSingleton<GameController>.Instance.GameStarted)
            {
                SaveAll(true);
            }
        }
    }
}
