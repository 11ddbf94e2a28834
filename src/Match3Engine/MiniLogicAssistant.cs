/*
 * Manages the per-level mini-logic components of the match-3 level. Initialize inspects the field
 * data's slot element data, goal colour ids and goal settings, and attaches one LevelMiniLogic
 * component per matching type to this GameObject. The components are kept in a dictionary keyed by
 * type, so each type is added at most once. The remaining methods fan processing and collection
 * events out to all of them or look one up. DeInitialize destroys the components and empties the
 * dictionary; the assistant itself stays alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    public class MiniLogicAssistant : MonoSingleton<MiniLogicAssistant>
    {
        /// <summary>
        /// Keyed by concrete mini-logic type; it stays null until the first Initialize call, so
        /// members that iterate it need Initialize to have run.
        /// </summary>
        private Dictionary<Type, LevelMiniLogic> _miniLogics;

        /// <summary>
        /// The dictionary is created before the null check, so a null fd still leaves an empty,
        /// usable dictionary. Logics from an earlier call are not removed here; DeInitialize must
        /// run between levels.
        /// </summary>
        public void Initialize(Match3Level.FieldDataSO fd)
        {
            if (_miniLogics == null)
            {
                _miniLogics = new Dictionary<Type, LevelMiniLogic>();
            }

            if (fd == null)
            {
                AppUtils.LogToUnityServer("FieldData is null");
                return;
            }

            if (NeedAddMiniLogic<ColorBottleElementData>(fd))
            {
                AddMiniLogic<ColorBottleMiniLogic>(fd);
            }
            
            if (NeedAddMiniLogic<YogurtElementData>(fd))
            {
                AddMiniLogic<YogurtMiniLogic>(fd);
            }

            // Each goal adds at most one logic, chosen by the first matching colour branch. Colour
            // ids from RedDollCell to VioletSoldier inclusive share BerryWithStarMiniLogic. The
            // snail check on slot data runs only when a goal reaches that branch, so a level with
            // no goals never gets SnailMiniLogic this way.
            for (int i = 0; i < fd.goals.Length; i++)
            {
                if (fd.goals[i].colorId == (int)ChipColor.Juice)
                {
                    AddMiniLogic<JuiceMiniLogic>(fd);
                }
                else if (fd.goals[i].colorId == (int)ChipColor.Umbrella)
                {
                    AddMiniLogic<UmbrellaMiniLogic>(fd);
                }
                else if (fd.goals[i].colorId == (int)ChipColor.Phone)
                {
                    AddMiniLogic<CellphoneMiniLogic>(fd);
                }
                else if (fd.goals[i].colorId >= (int)ChipColor.RedDollCell && fd.goals[i].colorId <= (int)ChipColor.VioletSoldier)
                {
                    AddMiniLogic<BerryWithStarMiniLogic>(fd);
                }
                else if (fd.goals[i].colorId == (int)ChipColor.SnailCandy || NeedAddMiniLogic<SnailElementData>(fd))
                {
                    AddMiniLogic<SnailMiniLogic>(fd);
                }
            }
            
            if (fd.nutsSettings != null && fd.nutsSettings.IsGoalActive())
            {
                AddMiniLogic<NutsMiniLogic>(fd);
            }
            
            if (NeedAddMiniLogic<TransporterElementData>(fd))
            {
                AddMiniLogic<TransporterMiniLogic>(fd);
            }

            if (fd.butterflySettings != null && fd.butterflySettings.IsGoalActive())
            {
                AddMiniLogic<ButterflyMiniLogic>(fd);
            }
            
            if (fd.lizardSettings != null && fd.lizardSettings.IsGoalActive())
            {
                AddMiniLogic<LizardMiniLogic>(fd);
            }

            if (NeedAddMiniLogic<PopcornBagElementData>(fd))
            {
                AddMiniLogic<PopcornMiniLogic>(fd);
            }

            if (NeedAddMiniLogic<IcebergElementData>(fd))
            {
                AddMiniLogic<IcebergMiniLogic>(fd);
            }

            if (NeedAddMiniLogic<BoatElementData>(fd))
            {
                AddMiniLogic<BoatsMiniLogic>(fd);
            }

            if (NeedAddMiniLogic<MossElementData>(fd))
            {
                AddMiniLogic<MossMiniLogic>(fd);
            }

            if (fd.lifebuoySettings != null && fd.lifebuoySettings.IsGoalActive())
            {
                AddMiniLogic<LifebuoyMiniLogic>(fd);
            }
            
            if (NeedAddMiniLogic<StatueElementData>(fd))
            {
                AddMiniLogic<StatueMiniLogic>(fd);
            }

            if (NeedAddMiniLogic<CollectorElementData>(fd))
            {
                AddMiniLogic<CollectorMiniLogic>(fd);
            }
        }

        /// <summary>
        /// Linear scan of the slot records that stops at the first one containing element data of
        /// type T.
        /// </summary>
        private bool NeedAddMiniLogic<T>(Match3Level.FieldDataSO fd) where  T : BaseElementData
        {
            for (int i = 0; i < fd.slots.Length; i++)
            {
                if (fd.slots[i].ContainsElementData<T>())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A second request for a type already present is ignored, so the first field data passed
        /// to Initialize is the one that logic keeps.
        /// </summary>
        private void AddMiniLogic<T>(Match3Level.FieldDataSO fd) where T : LevelMiniLogic
        {
            if (_miniLogics.ContainsKey(typeof(T)))
            {
                return;
            }

            T miniLogic = gameObject.AddComponent<T>();
            miniLogic.Initialize(fd);
            _miniLogics.Add(typeof(T), miniLogic);
        }

        public void DeInitialize()
        {
            if (_miniLogics == null)
            {
                return;
            }

            foreach (var miniLogic in _miniLogics.Values)
            {
                Destroy(miniLogic);
            }

            _miniLogics.Clear();
        }

        /// <summary>
        /// Returns true when no logics are registered.
        /// </summary>
        public bool IsAllMiniLogicsComplete()
        {
            foreach (var miniLogic in _miniLogics.Values)
            {
                if (!miniLogic.IsComplete)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Safe before Initialize, returning false when the dictionary is missing or empty.
        /// </summary>
        public bool HasMiniLogic<T>() where T : LevelMiniLogic
        {
            if (_miniLogics == null || _miniLogics.Count < 1)
            {
                return false;
            }
            return _miniLogics.ContainsKey(typeof(T));
        }

        /// <summary>
        /// Throws KeyNotFoundException when T was never added; check HasMiniLogic first.
        /// </summary>
        public T GetMiniLogic<T>() where  T : LevelMiniLogic
        {
            return _miniLogics[typeof(T)] as T;
        }

        public IEnumerable<LevelMiniLogic> GetMiniLogics()
        {
            return _miniLogics.Values;
        }

        public void ProcessMiniLogic()
        {
            if (_miniLogics.Count > 0)
            {
                foreach (var miniLogic in _miniLogics.Values)
                {
                    miniLogic.Process();
                }
            }
        }

        public void OnCollectElement(CollectItemData data)
        {
            foreach (var miniLogic in _miniLogics.Values)
            {
                miniLogic.OnElementCollected(data);
            }
        }

        /// <summary>
        /// Reads settings from the module's MiniLogicSettings rather than from the registered
        /// components.
        /// </summary>
        public T GetLogicSet<T>() where T : MiniLogicSet
        {
            return GameManager.Match3Module.MiniLogicSettings.GetMiniLogicSet<T>();
        }
    }
}
