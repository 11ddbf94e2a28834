using System;
using System.Collections.Generic;
using Match3Level;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// Entry to the match-3 part: its managers and settings (assets under assetsPath, named after
    /// their type), the level assets under levelsPath ("Level{n}" and its board "Field{n}"), and
    /// the mode manager.
    /// </summary>
    public class Match3Module : ScriptableObject
    {
        public string assetsPath = "Match3/";
        public string levelsPath = "Match3/Levels/";

        /// <summary>
        /// Mechanic assets an event brings for its levels; dropped when the event mode ends.
        /// </summary>
        [NonSerialized] public List<ScriptableObject> eventsMechanics = new List<ScriptableObject>();

        /// <summary>
        /// The level data last given for play (the copy GetLevelData made).
        /// </summary>
        [NonSerialized] public LevelDataSO CurrentLevelDataSO;

        private Match3Manager _match3Manager;

        public FieldManager FieldManager
        {
            get { return GetModuleSettings<FieldManager>(); }
        }

        public ContentManager ContentManager
        {
            get { return GetModuleSettings<ContentManager>(); }
        }

        public TasksManager TasksManager
        {
            get { return GetModuleSettings<TasksManager>(); }
        }

        public MiniLogicSettings MiniLogicSettings
        {
            get { return GetModuleSettings<MiniLogicSettings>(); }
        }

        public Match3Manager Match3Manager
        {
            get { return _match3Manager ?? (_match3Manager = new Match3Manager()); }
        }

        /// <summary>
        /// The A/B test group the player's levels are played in (kept in the save).
        /// </summary>
        public string CurrentLevelAbGroup
        {
            get { return Assets.Scripts.Core.StorageController.Instance.SavesData.Match3Block.AbGroup; }
        }

        public IMatch3Manager CurrentMatch3Getter
        {
            get { return Match3Manager.GetCurrentMatch3Type(); }
        }

        /// <summary>
        /// True while a match-3 board is live.
        /// </summary>
        public bool IsActive
        {
            get { return FieldManager.Match3Field != null; }
        }

        public T GetModuleSettings<T>() where T : ScriptableObject
        {
            return Resources.Load<T>(assetsPath + typeof(T).Name);
        }

        /// <summary>
        /// Loads the mode manager and the content of the current mode.
        /// </summary>
        public void Initialize()
        {
            _match3Manager = new Match3Manager();
            ContentManager.UpdateContent(LevelLoadController.Match3Type);
        }

        /// <summary>
        /// The level with its board, or null when the level does not exist. With copy set, both
        /// are fresh copies, so changes made while playing (difficulty sets) leave the assets as
        /// they were.
        /// </summary>
        public LevelDataSO GetLevelData(int level, bool copy)
        {
            LevelDataSO ld = Resources.Load<LevelDataSO>(levelsPath + "Level" + level);
            FieldDataSO fd = GetFieldData(level);
            if (ld == null || fd == null)
            {
                return null;
            }
            if (copy)
            {
                ld = CurrentLevelDataSO = Instantiate(ld);
                fd = Instantiate(fd);
            }
            ld.fieldData = fd;
            return ld;
        }

        /// <summary>
        /// The board of a level; cells given in the editor's form become element data once.
        /// </summary>
        public FieldDataSO GetFieldData(int level)
        {
            FieldDataSO fd = Resources.Load<FieldDataSO>(levelsPath + "Field" + level);
            if (fd != null)
            {
                fd.LevelId = level;
            }
            foreach (SlotData slot in fd != null ? fd.slots : new SlotData[0])
            {
                if (slot.cell != null)
                {
                    ElementDataTools.SetElementDataFromCellData(slot.cell, fd, slot.x, slot.y, slot.elements.Add);
                    slot.cell = null;
                }
            }
            return fd;
        }

        public void RemoveEventsMechanicsSO()
        {
            eventsMechanics.Clear();
        }

        /// <summary>
        /// Leaving match-3: the board and the level's task handlers go.
        /// </summary>
        public void End()
        {
            FieldManager.DestroyField();
            FieldManager.ClearTaskLogics();
        }
    }
}
