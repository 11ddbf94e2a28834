using Assets.Scripts.Data.SimpleData.Other.Special_Events;
using GameDevWare.Serialization;
using SpecialEvents.Analytics;
using TriggerOffers;
using UnityEngine;

namespace VD2020
{
    /// <summary>
    /// The Valentine's event: points from the event tiles of match-3 levels (VDMatch3TaskLogic),
    /// multiplied while its modifier is active. Its progress is a VDSaveItem; the introduction counts
    /// as seen once the FUE level flag is set.
    /// </summary>
    [CreateAssetMenu(menuName = "SpecialEvent/VD2020/VDEventItem")]
    public class VDEventItem : SpecialEventItem, IModicatorHandler
    {
        private VDSaveItem _save = new VDSaveItem();
        private readonly Modificator _modificator = new Modificator();

        public Modificator CurrentModificator
        {
            get { return _modificator; }
        }

        /// <summary>
        /// The points the last level added, without and with the modifier.
        /// </summary>
        public int LastAddedScores { get; set; }
        public int LastAddedScoresIncludeMod { get; set; }

        public void AddCollectedPointsToSave(int points)
        {
            LastAddedScores = points;
            LastAddedScoresIncludeMod = _modificator.Apply(points);
            _save.goalCount += LastAddedScoresIncludeMod;
            Save();
        }

        /// <summary>
        /// The modifier runs data.modDuration seconds more; the analytics hear where it came from.
        /// </summary>
        public void ActivateModificator(ModificatorDTO data, string sourceId)
        {
            _modificator.Activate(data.modDuration);
            _save.StartTime = DateTimeUtils.GetCurrentTime();
            Save();
            int timeLeft = _modificator.EndTime - DateTimeUtils.GetCurrentTime();
            EventManager.Instance.Call<IVDAnalytics>(x => x.OnVDX2Activate(timeLeft, _save.levelEvent, sourceId));
        }

        public override string GetSaveData()
        {
            _save.isUserStartEvent = IsUserStartEvent();
            _save.EndTime = _modificator.EndTime;
            if (FueCompleted)
            {
                _save.AddFUEFlags(VDFUEFlags.VD2020_FueLevel);
            }
            return Json.SerializeToString(_save);
        }

        public override void SetSaveData(string text)
        {
            _save = text == null ? new VDSaveItem() : Json.Deserialize<VDSaveItem>(text);
            SpecialEventSaveItem state = new SpecialEventSaveItem();
            state.SetValue(SpecialEventSaveKey.UserStarted, _save.isUserStartEvent ? 1 : 0);
            state.SetValue(SpecialEventSaveKey.FueCompleted, (_save.FUE & (int)VDFUEFlags.VD2020_FueLevel) != 0 ? 1 : 0);
            ApplyData(state);
            _modificator.EndTime = _save.EndTime;
        }
    }
}
