/*
 * Runs a developer cheat panel during match3 levels. Init wires the settings toggle to the panel,
 * binds the speed slider to Time.timeScale and loads the M3Creator editor from an asset bundle.
 * Opening and closing the editor hide or restore the HUD, the field and the FPS counter. The
 * generator methods place a bomb, bomb rocket or rainbow on the selected slot when it qualifies,
 * or have FieldAssistant replace a random chip. ChangeLevel parses the typed level and lets a
 * per-type setter save it or reject it. Only on acceptance does it end the session and load that
 * level.
 */
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Core;
using Core.InputModule.GameHandlers;
using M3Creator;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Engine
{
    public class CheatsLogic : MonoSingleton<CheatsLogic>
    {
        /// <summary>
        /// The slider value is set after the listener is added, so the listener runs when the value
        /// changes, which also updates the handle label. InitM3Creator runs last, after the panel
        /// is wired.
        /// </summary>
        public void Init(Toggle settingsBut)
        {
            this.devPanel.gameObject.SetActive(false);
            settingsBut.onValueChanged.AddListener(this.devPanel.SetActive);
            this.speedSlider.onValueChanged.AddListener(this.OnGameSpeedChanged);
            this.speedSlider.value = Time.timeScale;
            this.FinishButton.gameObject.SetActive(true);
            this._canCheckInput = true;
            this.InitM3Creator();
        }

        /// <summary>
        /// With forceRandom false and a selected slot that passes RandomSlotForBombCondition, the
        /// chip there is hidden, the selection cleared and a rocket built on that slot. Power 3
        /// gives radius 2. Otherwise FieldAssistant picks a random slot using the same condition.
        /// </summary>
        internal BombRocket CheatGenerateBombRocket(int power, bool forceRandom = false)
        {
            DefaultHandlerVisitor currentVisitor = MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<DefaultHandlerVisitor>();
            Slot selectedSlot = null;
            if (currentVisitor != null)
            {
                selectedSlot = currentVisitor.GetSelectedSlot();
            }
            if (!forceRandom && selectedSlot && SessionAssistant.logic.RandomSlotForBombCondition(selectedSlot))
            {
                selectedSlot.GetChild<Chip>(false).HideChip();
                MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<DefaultHandlerVisitor>().OnDeactivate();
                BombRocket newElement = MonoSingleton<FieldAssistant>.Instance.GetNewElement<BombRocket>("Bomb_Rocket", selectedSlot);
                newElement.Radius = power - 1;
                newElement.Initialize(power);
                return newElement;
            }
            return MonoSingleton<FieldAssistant>.Instance.ReplaceRandomChipToBombRocket(SessionAssistant.logic.RandomSlotForBombCondition, power);
        }

        /// <summary>
        /// Makes the same choice as the rocket cheat. On the selected slot the prefab name carries
        /// the power, so power 2 loads "Bomb_R2".
        /// </summary>
        internal Bomb CheatGenerateBomb(int bombPower, bool forceRandom = false)
        {
            DefaultHandlerVisitor currentVisitor = MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<DefaultHandlerVisitor>();
            Slot selectedSlot = null;
            if (currentVisitor != null)
            {
                selectedSlot = currentVisitor.GetSelectedSlot();
            }
            if (!forceRandom && selectedSlot && SessionAssistant.logic.RandomSlotForBombCondition(selectedSlot))
            {
                selectedSlot.GetChild<Chip>(false).HideChip();
                MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<DefaultHandlerVisitor>().OnDeactivate();
                return MonoSingleton<FieldAssistant>.Instance.GetNewElement<Bomb>("Bomb_R" + bombPower, selectedSlot);
            }
            return MonoSingleton<FieldAssistant>.Instance.ReplaceRandomChipToPowerup(bombPower, SessionAssistant.logic.RandomSlotForBombCondition, false);
        }

        /// <summary>
        /// Has no forceRandom option, so a qualifying selected slot is always used first.
        /// </summary>
        internal void CheatGenerateRainbow()
        {
            DefaultHandlerVisitor currentVisitor = MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<DefaultHandlerVisitor>();
            Slot selectedSlot = null;
            if (currentVisitor != null)
            {
                selectedSlot = currentVisitor.GetSelectedSlot();
            }
            if (selectedSlot && SessionAssistant.logic.RandomSlotForRainbowCondition(selectedSlot))
            {
                selectedSlot.GetChild<Chip>(false).HideChip();
                MonoSingleton<ControlAssistant>.Instance.GetCurrentVisitor<DefaultHandlerVisitor>().OnDeactivate();
                MonoSingleton<FieldAssistant>.Instance.GetNewElement<Rainbow>("Rainbow", selectedSlot);
            }
            else
            {
                MonoSingleton<FieldAssistant>.Instance.ReplaceRandomChipToRainbow(SessionAssistant.logic.RandomSlotForRainbowCondition);
            }
        }

        /// <summary>
        /// The label is found among the slider handle's children, so the handle must hold a Text
        /// component.
        /// </summary>
        public void OnGameSpeedChanged(float value)
        {
            Time.timeScale = value;
            this.speedSlider.handleRect.GetComponentInChildren<Text>().text = this.speedSlider.value.ToString();
        }

        /// <summary>
        /// If the bundle lacks the prefab, _m3Creator stays null and both OpenM3Creator and
        /// CloseM3Creator do nothing. The editor is instantiated only once, under
        /// LevelLoadController, and starts inactive.
        /// </summary>
        private void InitM3Creator()
        {
            GameObject creatorPrefab = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<GameObject>("m3creator", "M3Creator", true);
            if (creatorPrefab == null)
            {
                return;
            }
            if (this._m3Creator == null)
            {
                this._m3Creator = UnityEngine.Object.Instantiate<GameObject>(creatorPrefab, MonoSingleton<LevelLoadController>.Instance.transform);
            }
            M3Creator.M3CreatorController.Instance.closeB.onClick.AddListener(this.CloseM3Creator);
            this._m3Creator.SetActive(false);
        }

        /// <summary>
        /// Closes the settings panel and hides the HUD, the field and the FPS counter so only the
        /// editor shows. CloseM3Creator turns the HUD, field and counter back on.
        /// </summary>
        public void OpenM3Creator()
        {
            if (this._m3Creator == null)
            {
                return;
            }
            this._m3Creator.SetActive(true);
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.OnSettingsPressed(false);
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.HideHUD();
            if (GameManager.Match3Module.FieldManager.Match3Field != null)
            {
                GameManager.Match3Module.FieldManager.Match3Field.gameObject.SetActive(false);
            }
            FpsCounterC fpsCounter = UIMainController.Instance.GetUICanvas().GetComponentInChildren<FpsCounterC>(true);
            if (fpsCounter != null)
            {
                fpsCounter.gameObject.SetActive(false);
            }
        }

        public void CloseM3Creator()
        {
            if (this._m3Creator == null)
            {
                return;
            }
            this._m3Creator.SetActive(false);
            MonoSingleton<LevelLoadController>.Instance.HUDGetter.ShowHUD();
            if (GameManager.Match3Module.FieldManager.Match3Field != null)
            {
                GameManager.Match3Module.FieldManager.Match3Field.gameObject.SetActive(true);
            }
            FpsCounterC fpsCounter = UIMainController.Instance.GetUICanvas().GetComponentInChildren<FpsCounterC>(true);
            if (fpsCounter != null)
            {
                fpsCounter.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Does nothing without loaded level data. After FinishLevel, the finish routine is started
        /// on the SessionAssistant instance with true as its argument.
        /// </summary>
        public void ForceFinishlevel()
        {
            if (MonoSingleton<LevelLoadController>.Instance.currLevelData == null)
            {
                return;
            }
            MonoSingleton<SessionAssistant>.Instance.FinishLevel();
            MonoSingleton<SessionAssistant>.Instance.StartCoroutine(SessionAssistant.logic.FinishLevelRoutine(true));
        }

        /// <summary>
        /// The int is cast directly to Match3Type, so callers pass the enum's numeric value.
        /// ChangeLevel reads this type on its next call.
        /// </summary>
        public void ChangeLevelType(int type)
        {
            LevelLoadController.Match3Type = (Match3Type)type;
        }

        /// <summary>
        /// Returns early on empty or non-numeric input, or when SessionAssistant.CanIFinish is
        /// false. For types other than default, the typed number reaches LoadLevel unchanged.
        /// </summary>
        public void ChangeLevel()
        {
            int lev;
            if (string.IsNullOrEmpty(this.inpLevel.text) || !int.TryParse(this.inpLevel.text, out lev))
            {
                return;
            }
            if (!MonoSingleton<SessionAssistant>.Instance.CanIFinish())
            {
                return;
            }
            bool levelSet = false;
            Match3Type match3Type = LevelLoadController.Match3Type;
            if (match3Type != Match3Type.Infinity)
            {
                if (match3Type != Match3Type.FUE)
                {
                    if (match3Type != Match3Type.Event)
                    {
                        if (match3Type == Match3Type.Default)
                        {
                            // Only default levels are clamped, here to the range from 1 to
                            // PlayableLevelsLimit. A type not listed leaves levelSet false, so
                            // nothing loads.
                            lev = Mathf.Clamp(lev, 1, GameManager.Match3Module.GetModuleSettings<Match3ModuleSettings>().PlayableLevelsLimit);
                            levelSet = this.SetDefLevel(lev);
                        }
                    }
                    else
                    {
                        levelSet = this.SetEventLevel(lev);
                    }
                }
                else
                {
                    levelSet = this.SetFueLevel(lev);
                }
            }
            else
            {
                levelSet = this.SetInfLevel(lev);
            }
            if (!levelSet)
            {
                return;
            }
            // Reached only after a setter accepts lev. The current level is finished, the session
            // ended and CurrentLevelDataSO cleared before lev is loaded and the field shown.
            MonoSingleton<SessionAssistant>.Instance.FinishLevel();
            MonoSingleton<SessionAssistant>.Instance.EndSession();
            GameManager.Match3Module.CurrentLevelDataSO = null;
            MonoSingleton<LevelLoadController>.Instance.LoadLevel(lev, null);
            MonoSingleton<FieldCamera>.Instance.ShowField(null, 0f);
        }

        /// <summary>
        /// Writes the already clamped number to saved progress and reports success every time.
        /// </summary>
        private bool SetDefLevel(int lev)
        {
            MonoSingleton<StorageController>.Instance.Progress.Match3Level = lev;
            return true;
        }

        /// <summary>
        /// Accepts lev only if it appears in the tournament level list from the settings bundle. A
        /// missing asset or an unlisted number returns false and leaves progress unchanged.
        /// </summary>
        private bool SetInfLevel(int lev)
        {
            M3TournamentSettings tournamentSettings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<M3TournamentSettings>("settings", "M3TournamentsLevels", true);
            if (tournamentSettings == null)
            {
                return false;
            }
            foreach (int level in tournamentSettings.GetAllLevels())
            {
                if (level == lev)
                {
                    MonoSingleton<StorageController>.Instance.Progress.InfM3Level = lev;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts any number without storing it, so FUE levels load directly by the typed value.
        /// </summary>
        private bool SetFueLevel(int lev)
        {
            return true;
        }

        /// <summary>
        /// Uses only the first reward part whose event item has a LevelEventPart, and returns false
        /// if there is none. A level above that event's last level is rejected. Otherwise lev 5
        /// sets LastLevelGift to 4, saves the event's match3 data with level 5, and sets
        /// LevelLoadController's current level and promo type.
        /// </summary>
        private bool SetEventLevel(int lev)
        {
            global::System.Collections.Generic.IEnumerator<RewardPart> enumerator = MonoSingleton<GameController>.Instance.SpecialEvents.GetParts<RewardPart>().GetEnumerator();
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.EventItem.GetPart<LevelEventPart>() != null)
                    {
                        LevelEventPart part = enumerator.Current.EventItem.GetPart<LevelEventPart>();
                        int lastEventLevel = enumerator.Current.GetLastEventLevel();
                        if (lev > lastEventLevel)
                        {
                            return false;
                        }
                        enumerator.Current.LastLevelGift = lev - 1;
                        AdditionalMatch3Data match3Data = part.match3Data;
                        MonoSingleton<StorageController>.Instance.SavesData.Match3Block.SaveMatch3Data(match3Data.type, match3Data.promoType, lev);
                        LevelLoadController.CurrentLevel = lev;
                        LevelLoadController.PromoType = match3Data.promoType;
                        return true;
                    }
                }
                return false;
            }
        }

        public void OnSettingsPressed(bool status)
        {
            // The two flags are kept opposite. Passing true sets ControlAssistant.Input to true
            // and turns this class's input checking off.
            this._canCheckInput = !status;
            MonoSingleton<ControlAssistant>.Instance.Input = status;
        }

        [Header("Dev")]
        [SerializeField]
        private GameObject devPanel;

        [SerializeField]
        private Slider speedSlider;

        /// <summary>
        /// Holds the level number that ChangeLevel parses.
        /// </summary>
        [SerializeField]
        private InputField inpLevel;

        public Button FinishButton;

        private float _delayStep = 0.1f;

        private GameObject _m3Creator;

        private float _endTime;

        private bool _canCheckInput;
    }
}
