using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Keeps the current match-3 mode and gives the progress of each mode, read from the save
    /// (the main level from ProgressData, the extra modes' from Match3Block).
    /// </summary>
    public class Match3Manager
    {
        private readonly Dictionary<Match3Type, TypeManager> _managers = new Dictionary<Match3Type, TypeManager>();
        private Match3Type _current;

        public void SetCurrentMatch3Type(Match3Type type)
        {
            _current = type;
        }

        public IMatch3Manager GetCurrentMatch3Type()
        {
            return GetMatch3TypeByType(_current);
        }

        public IMatch3Manager GetMatch3TypeByType(Match3Type type)
        {
            TypeManager manager;
            if (!_managers.TryGetValue(type, out manager))
            {
                _managers[type] = manager = new TypeManager(type);
            }
            return manager;
        }

        private class TypeManager : IMatch3Manager
        {
            private const string START_WINDOW = "Match3StartDialog";
            private readonly Match3Type _type;

            public TypeManager(Match3Type type)
            {
                _type = type;
            }

            private static Match3Block Block
            {
                get { return StorageController.Instance.SavesData.Match3Block; }
            }

            /// <summary>
            /// The main level is the progress's Match3Level, the endless level the tournament pick;
            /// other modes keep their saved level under the current promo key (level 1 when new).
            /// </summary>
            public int GetMatch3Level()
            {
                if (_type == Match3Type.Default)
                {
                    return StorageController.Instance.Progress.Match3Level;
                }
                if (_type == Match3Type.Infinity)
                {
                    return GameController.Instance.GetRandomM3Level();
                }
                return Block.GetMatch3Data(_type, LevelLoadController.PromoType).level;
            }

            public bool IsMatch3LevelWasStarted()
            {
                return Block.LevelStarted && Block.CurrentMatch3Type == _type;
            }

            /// <summary>
            /// Clears the started flag; a main level lost this way adds to the losing streak.
            /// </summary>
            public void LoseMatch3Level(string reason)
            {
                Block.SetMatch3LevelStarted(false);
                if (_type == Match3Type.Default)
                {
                    Block.DefaultLevelLosingStreak++;
                }
                Debug.Log("Match3 level lost: " + reason);
            }

            /// <summary>
            /// The dialog gets the mode and its level.
            /// </summary>
            public void ShowStartWindow(bool immediately, System.Action<BaseDialog> onClose)
            {
                if (immediately)
                {
                    ManagerLocator.Get<IDialogManager>().Open(START_WINDOW, onClose, _type, GetMatch3Level());
                }
                else
                {
                    ManagerLocator.Get<IDialogManager>().OpenInQueue(START_WINDOW, onClose, _type, GetMatch3Level());
                }
            }
        }
    }
}
