/*
 * Places collectable VDBerryWS tiles on a match-3 field during the VD event and turns each
 * collected one into points. StartLevel resets counters, opens the points panel, subscribes
 * OnGenerate to the static slot generator and, on the matching FUE level, fills fixed cells;
 * OnStartFieldProcessesFinished scatters a random number of tiles on other levels. OnGenerate then
 * adds tiles during play until _generatedBerryWSCount passes _maxChangeTilesCount.
 * OnColorChipCollect scores and animates collected tiles, FinishLevel unsubscribes and closes the
 * panel, and OnLevelWasFinished saves the level's Points to the event item.
 */
using System.Collections;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;
using UnityEngine.Serialization;
using Assets.Scripts.Cutscene;

namespace VD2020
{
    [NodeGroup("VD2020")]
    public class VDMatch3TaskLogic :  Match3TaskLogicEventPart, IEventHandler, IMatch3ColorChipHandler
    {
       
        
        /// <summary>
        /// Points added to Points for each collected VDBerryWS.
        /// </summary>
        [SerializeField] 
        private int _pointsByCollectedItem = 1;

        /// <summary>
        /// OnGenerate spawns once its call counter exceeds this, so with 5 every sixth generation
        /// call gets a tile.
        /// </summary>
        [SerializeField] 
        private int _spawnFrequency = 5;
        
        /// <summary>
        /// Prefix joined with a color id to look up a mechanic set; also the name given to each
        /// spawned tile.
        /// </summary>
        [SerializeField]
        private string _mechSetName;

        
        /// <summary>
        /// OnGenerate unsubscribes once the tile count goes above this, and start-placed tiles
        /// count too; with 10, removal follows the spawn that brings the count to 11.
        /// </summary>
        [SerializeField]
        private int _maxChangeTilesCount;
        /// <summary>
        /// Random range for how many tiles are scattered at field start, capped by the number of
        /// eligible slots.
        /// </summary>
        [SerializeField]
        private MinMaxValueInt _startChangeTilesCount;
        
        /// <summary>
        /// Fixed tutorial layout: a goal id, the level number it applies to, and the (x, y) cells
        /// to fill.
        /// </summary>
        [System.Serializable]
        public class FUELevel{
            public int goalId;
            public int levelNum;
            
            public Vector2Int[] fueLevelSettings;
        }
        
        /// <summary>
        /// Used both as the goalId searched in _fueLevels and as the color id of the tutorial
        /// tiles' mechanic set.
        /// </summary>
        [SerializeField]
        [Header("FUE Settings")]
        private int fueLevelElementColorId;
        [SerializeField] 
        private FUELevel[] _fueLevels;
        

        [SerializeField] 
        private AssetBundleMechanicsSettings _mechanicsSettings;
        
        /// <summary>
        /// Counts every tile made by GetNewVDBerryWSElement this level, from all three placement
        /// paths.
        /// </summary>
        [System.NonSerialized] 
        private int _generatedBerryWSCount;
        
        /// <summary>
        /// Generation calls since the last spawn; reset to 0 on each spawn.
        /// </summary>
        [System.NonSerialized] 
        private int _currentGenCount;

        [System.NonSerialized] private VDEventItem _eventItem;
        /// <summary>
        /// Points collected in the current level; reset in StartLevel and saved in
        /// OnLevelWasFinished.
        /// </summary>
        public int Points { get; private set; }
        
        private const string VD_LEVEL_POINTS_PART = "VDLevelPointsDialog";
        /// <summary>
        /// Caches EventItem as VDEventItem for StartLevel, IsEnabled and OnLevelWasFinished.
        /// </summary>
        public override void OnInit()
        {
            _eventItem = EventItem as VDEventItem;
        }

        /// <summary>
        /// Clears the per-level counters and opens the points panel at zero before any tiles are
        /// placed.
        /// </summary>
        public override void StartLevel()
        {
            Points = 0;
            _generatedBerryWSCount = 0;
            _currentGenCount = 0;
            _eventItem.LastAddedScores = 0;
            _eventItem.LastAddedScoresIncludeMod = 0;


            // Opens the panel, then fetches it by the same name; the count is set only if the
            // fetch finds it.
            ManagerLocator.Get<IDialogManager>().Open<BasePointsInMatch3DialogPart>(VD_LEVEL_POINTS_PART);
            var pointsPart = ManagerLocator.Get<IDialogManager>().GetDialogByName<BasePointsInMatch3DialogPart>(VD_LEVEL_POINTS_PART);
            if (pointsPart != null)
                pointsPart.SetTPointsCount(Points);

            
            // Without a mechanics source the level gets no tiles: OnGenerate is not subscribed and
            // FUE placement is skipped.
            if (_mechanicsSettings.GetSource() == null)
                return;
            
            
            // Static handler; FinishLevel removes it, and OnGenerate may remove it earlier.
            SlotGenerator.GenerationHandler += OnGenerate;
            if (LevelLoadController.Match3Type == Match3Type.FUE)
            {
                var levelWsElement = GetFueLevel(fueLevelElementColorId);
                // Fixed tiles go only on the tutorial level whose number matches the FUE entry;
                // OnStartFieldProcessesFinished skips FUE levels, so other FUE levels start with
                // none.
                if (levelWsElement != null && levelWsElement.levelNum == MonoSingleton<LevelLoadController>.Instance.currLevelData.fieldData.LevelNumber)
                {
                    var lizardId = fueLevelElementColorId;

                    var wsMechSet = _mechanicsSettings.GetSource().GetMechanicSetByName(_mechSetName + lizardId);
                    var field = GameManager.Match3Module.FieldManager.Match3Field;
                    for (int j = 0; j < levelWsElement.fueLevelSettings.Length; j++)
                    {
                        var x =  levelWsElement.fueLevelSettings[j].x;
                        var y = levelWsElement.fueLevelSettings[j].y;

                        // Cells missing from the field are skipped; a chip already in the slot is
                        // hidden before the tile is inserted.
                        var slot = field.GetSlot(x, y);
                        if (slot == null)
                            continue;

                        if (slot.GetChild<Chip>(false) != null)
                            slot.GetChild<Chip>(false).HideChip();
                    
                        GetNewVDBerryWSElement(wsMechSet.itemPrefab.GetComponent<VDBerryWS>(), slot);
                    }
                }
            }
            
            
        }
        
        
        /// <summary>
        /// Runs on slot generation and returns true only on a call that placed a tile. With
        /// _spawnFrequency 5, calls 1 to 5 raise the counter and return false; call 6 makes it 6
        /// &gt; 5, resets it to 0 and spawns.
        /// </summary>
        public bool OnGenerate(SlotGenerator slotGen)
        {
            if (++_currentGenCount > _spawnFrequency)
            {
                _currentGenCount = 0;
                // Generated tiles get a random color, unlike start placement, which matches the
                // replaced berry.
                var lizardId = ChipSet.GetRandomLizardId();
                
                var defaultMechSet = _mechanicsSettings.GetSource();
                var wsMechSet = defaultMechSet.GetMechanicSetByName(_mechSetName + lizardId);
 
                var spawnedTile = GetNewVDBerryWSElement(wsMechSet.itemPrefab.GetComponent<VDBerryWS>(), slotGen.slot);


                MonoSingleton<AudioAssistant>.Instance.Shot(spawnedTile.AudioFXData.AppearClipName, 0);


                //остановка метода генерации VDBerryWSElement'ов если количество уже достигло максимального значения
                if (_generatedBerryWSCount > _maxChangeTilesCount)
                    SlotGenerator.GenerationHandler -= OnGenerate;

                return true;
            }
            return false;
        }

        

        
        
        /// <summary>
        /// Tutorial levels skip random placement because StartLevel already placed their fixed
        /// tiles; without a mechanics source no tiles are placed.
        /// </summary>
        public override IEnumerator OnStartFieldProcessesFinished()
        {
            if (LevelLoadController.Match3Type != Match3Type.FUE && _mechanicsSettings.GetSource() != null)
                SetVDBerryWSElementsOnField();
            
            yield return null;
        }

        /// <summary>
        /// Collects eligible slots, picks min(random count, eligible count) of them at random
        /// without repeats, and replaces each berry with a tile of its color. Example: 3 eligible
        /// slots and a roll of 5 place 3 tiles.
        /// </summary>
        private void SetVDBerryWSElementsOnField()
        {
            var defaultMechSet = _mechanicsSettings.GetSource();
            var field = GameManager.Match3Module.FieldManager.Match3Field;

            var allowedList = new List<Slot>();
            MonoSingleton<FieldAssistant>.Instance.GetSlotlist(GameManager.Match3Module.FieldManager.Match3Field.allSlots, AllowedChipPredicate, ref allowedList);

            var spawnCount = _startChangeTilesCount.GetRandom();
            var maxSpawnCount = Mathf.Min(allowedList.Count, spawnCount);
            // Only an initial value; each placed tile takes the id of the berry it replaces.
            var lizardId = ChipSet.GetRandomLizardId();
            for (int i = 0; i < maxSpawnCount; i++)
            {
                // The int overload excludes the upper bound, so the index is valid; removing the
                // slot keeps it from being picked twice.
                var allowedPos = Random.Range(0, allowedList.Count);
                var allowedSlot = allowedList[allowedPos];
                allowedList.RemoveAt(allowedPos);

                var vdChip = allowedSlot.GetChild<Berry>(false);
                if (vdChip != null)
                {
                    vdChip.HideChip();
                    
                    lizardId = vdChip.Id;
                    var wsMechSet = defaultMechSet.GetMechanicSetByName(_mechSetName + lizardId);
                    GetNewVDBerryWSElement(wsMechSet.itemPrefab.GetComponent<VDBerryWS>(), allowedSlot);
                }
                
            }
        }
        
        /// <summary>
        /// Creates the tile under the slot, inserts it into the slot at position 0, centers it, and
        /// counts it toward the OnGenerate cap.
        /// </summary>
        private VDBerryWS GetNewVDBerryWSElement(VDBerryWS origin, Match3Engine.Slot slot)
        {
            var vdElement = Object.Instantiate(origin, slot.transform);
            vdElement.name = _mechSetName;
            slot.Insert(vdElement, 0);
            
            vdElement.transform.localPosition = Vector3.zero;
            _generatedBerryWSCount++;
            
            return vdElement;
        }

        /// <summary>
        /// Eligible: slot not waiting for a chip and not replace-locked, holding a Berry that is
        /// not replace-locked and whose color is not needed to complete a level target.
        /// </summary>
        private bool AllowedChipPredicate(Slot slot)
        {
            var vdChip = slot.GetChild<Berry>(false);
            return !slot.waitChip &&
                   !slot.LockReplace &&
                   vdChip != null && !vdChip.LockReplace &&
                   !SessionAssistant.logic.IsTileNeedForCompleteTarget(vdChip.Id);
        }


        /// <summary>
        /// Linear search returning the first entry with this goal id, or null when none matches.
        /// </summary>
        public FUELevel GetFueLevel(int goalId)
        {
            for (int i = 0; i < _fueLevels.Length; i++)
            {
                if (_fueLevels[i].goalId == goalId)
                    return _fueLevels[i];
            }
            return null;
        }

        /// <summary>
        /// Active only when the user has started the event and the event is available.
        /// </summary>
        public override bool IsEnabled()
        {
            return _eventItem.IsUserStartEvent() && _eventItem.IsAvailable();
        }
        
        /// <summary>
        /// Only VDBerryWS chips score; each adds _pointsByCollectedItem and flies an effect to the
        /// panel.
        /// </summary>
        public void OnColorChipCollect(Chip chip)
        {
            var vdBerryWs = chip as VDBerryWS;
            if (vdBerryWs != null)
            {
                Points += _pointsByCollectedItem;
                AddFlyChip(_pointsByCollectedItem, vdBerryWs, FlyingElementAnimType.M3ArcWithScale);
            }
        }

        /// <summary>
        /// Spawns the collect prefab at the tile's KulonTr position and hands it to the panel to
        /// animate; does nothing if the panel is not found.
        /// </summary>
        private void AddFlyChip(int points, VDBerryWS vDBerryWS, FlyingElementAnimType flyingElementAnimType)
        {
            var pointsPart = ManagerLocator.Get<IDialogManager>().GetDialogByName<BasePointsInMatch3DialogPart>(VD_LEVEL_POINTS_PART);

            if (vDBerryWS != null && pointsPart != null)
            {
                var go = Object.Instantiate(vDBerryWS.MechSet.collectPrefab);
                go.transform.position = vDBerryWS.KulonTr.position;
                pointsPart.PlayChipAnim(go, points);
            }
        }

        /// <summary>
        /// Removes OnGenerate so the static generator stops calling this after the level.
        /// </summary>
        public override IEnumerator FinishLevel()
        {
            SlotGenerator.GenerationHandler -= OnGenerate;
            // The points panel showed the level's points up to its end (played out or quit).
            ManagerLocator.Get<IDialogManager>().GetDialogByName<BasePointsInMatch3DialogPart>(VD_LEVEL_POINTS_PART).Close();
            return base.FinishLevel();
        }

        /// <summary>
        /// Adds this level's Points to the event save before the base finish logic runs.
        /// </summary>
        public override void OnLevelWasFinished(LevelFinishData levelFinishData)
        {
            _eventItem.AddCollectedPointsToSave(Points);
            base.OnLevelWasFinished(levelFinishData);
        }
    }
}
