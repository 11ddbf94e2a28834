/*
 * Persistent singleton that loads match-3 levels and drives the HUD for them. The level number,
 * promo type and Match3Type are static, so they survive scene changes and can be set through
 * SetLoadLevelParams before a load. Both LoadLevel overloads get level data from the Match3
 * module, have FieldManager provide a field and hand it to FieldAssistant; the int overload also
 * starts the session. OnLevelEnd broadcasts the completion result, and OnFUELevelCompeted fires
 * the one-shot callback stored by SetLoadLevelParams.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Match3Engine
{
    public class LevelLoadController : MonoSingleton<LevelLoadController>
    {
        private static int m_CurrentLevel = 0;
        private static string _promoType = string.Empty;

        public LevelDataSO currLevelData;
        public UnityEvent OnFinishLoad;

        [SerializeField] private Canvas HudCanvas;

        public int LoadedLevelNum { get; private set; }
        public Canvas HUDCanvas => HudCanvas;
        /// <summary>
        /// Built fresh on each read from the current static type and promo key.
        /// </summary>
        public Match3LevelType Match3LevelType => new Match3LevelType() {match3Type = Match3Type, key = PromoType};

        private Action<bool> _onComplete;
        private static Match3Type m_Match3Type;
        private HUDController _hudController;

        public static Match3Type Match3Type
        {
            get => m_Match3Type;
            // GameController is told about the new type before the value is stored.
            set
            {
                MonoSingleton<GameController>.Instance.UpdateGameStatus(value);
                m_Match3Type = value;
            }
        }

        public static int CurrentLevel { get => m_CurrentLevel; set => m_CurrentLevel = value; }
        public static string PromoType { get => _promoType; set => _promoType = value; }
        
        /// <summary>
        /// The HUD is resolved once, choosing the PvP dialog when the type is PVP, and then cached;
        /// later changes to Match3Type do not switch it.
        /// </summary>
        public HUDController HUDGetter
        {
            get
            {
                if (_hudController == null)
                {
                    if (Match3Type == Match3Type.PVP)
                    {
                        _hudController = ManagerLocator.Get<IDialogManager>().GetDialog<HUDPvPController>("HUDPvPController");
                    }
                    else
                    {
                        _hudController = ManagerLocator.Get<IDialogManager>().GetDialog<HUDController>("HUDController");
                    }
                }

                return _hudController;
            }
        }

        /// <summary>
        /// Returns to the Default type with no promo, removes event mechanics and reloads content
        /// for Default.
        /// </summary>
        public static void DisableEvent()
        {
            Match3Type = Match3Type.Default;
            PromoType = string.Empty;
            GameManager.Match3Module.RemoveEventsMechanicsSO();
            GameManager.Match3Module.ContentManager.UpdateContent(Match3Type);
        }

        /// <summary>
        /// Kept across scene loads; the HUD canvas renders through the field camera, which is
        /// created here if it does not exist yet.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            DontDestroyOnLoad(this);
            FieldCamera fieldCamera = GameManager.Match3Module.FieldManager.GetFieldCameraInstance();
            HudCanvas.worldCamera = fieldCamera.Сamera;
        }

        /// <summary>
        /// In PvP the old field is destroyed so a new one is built; otherwise an existing field is
        /// reused as is. A newly built field starts at zero scale.
        /// </summary>
        public void LoadLevel(Match3Module m3Module)
        {
            LoadedLevelNum = m3Module.Match3Manager.GetCurrentMatch3Type().GetMatch3Level();
            currLevelData = m3Module.GetLevelData(LoadedLevelNum, true);

            var sTargets = m3Module.TasksManager.GetTargetsList(currLevelData.fieldData);
            if (Match3Type == Match3Type.PVP)
            {
                GameManager.Match3Module.FieldManager.DestroyField();
            }

            Match3Field matchField = GameManager.Match3Module.FieldManager.Match3Field;
            if (matchField == null)
            {
                matchField = GameManager.Match3Module.FieldManager.GetNewMatch3Field(currLevelData);
                matchField.transform.localScale = Vector3.zero;
            }

            MonoSingleton<FieldAssistant>.Instance.PrepareField(currLevelData.fieldData, matchField);
        }

        public void OnLevelEnd(bool result)
        {
            MonoSingleton<GameController>.Instance.RaiseEvent(new LevelCompletedEventArgs
            {
                eventType = GameEventType.LevelCompleted,
                type = Match3LevelType,
                id = SessionAssistant.logic.CurrLevelId,
                isCompleted = result
            });
            UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs
            {
                eventType = UIEventType.LevelEnd
            });
        }

        public void OnFUELevelCompeted(bool res)
        {
            _onComplete?.Invoke(res);
            _onComplete = null;
        }

        public void LoadCurrLevel()
        {
            LoadLevel(LoadedLevelNum);
        }

        /// <summary>
        /// Uses ld when given, otherwise looks the level up. The field is rebuilt only when data is
        /// found, but the session is started in every case, even with null data.
        /// </summary>
        public void LoadLevel(int levelNum, LevelDataSO ld = null)
        {
            LoadedLevelNum = levelNum;
            currLevelData = ld;
            if (ld == null)
            {
                currLevelData = GameManager.Match3Module.GetLevelData(levelNum, true);
            }

            if (currLevelData != null)
            {
                GameManager.Match3Module.FieldManager.DestroyField();
                Match3Field matchField = GameManager.Match3Module.FieldManager.GetNewMatch3Field(currLevelData);
                MonoSingleton<FieldAssistant>.Instance.PrepareField(currLevelData.fieldData, matchField);
            }
            MonoSingleton<SessionAssistant>.Instance.StartSession(levelNum, currLevelData);
        }

        /// <summary>
        /// Only stores the parameters, and always returns true; the callback fires once, through
        /// OnFUELevelCompeted.
        /// </summary>
        public bool SetLoadLevelParams(int levelNum, Match3Type type, Action<bool> onComplete = null)
        {
            Match3Type = type;
            LoadedLevelNum = levelNum;
            _onComplete = onComplete;
            return true;
        }

        /// <summary>
        /// Returns "d" when the loaded level has DCS data with an active set, and an empty string
        /// otherwise.
        /// </summary>
        public string GetDCSStatus()
        {
            if (currLevelData != null && currLevelData.dcsData != null && currLevelData.dcsData.IsAnyDcSetActive())
            {
                return "d";
            }
            return "";
        }
    }
}
