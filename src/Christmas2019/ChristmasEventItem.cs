using Assets.Scripts.Data.SimpleData.Other.Special_Events;
using UnityEngine;

namespace Christmas2019
{
    /// <summary>
    /// The Christmas event: points won in match-3 levels (multiplied while the modifier is active),
    /// spent on the lots of the event shop.
    /// </summary>
    [CreateAssetMenu(menuName = "SpecialEvent/Christmas2019/ChristmasEventItem")]
    public class ChristmasEventItem : SpecialEventItem
    {
        public CategoryData shop;
        public AssetBundleSprite currencySprite;
        public Modificator CurrentModificator = new Modificator();

        private int _points;

        /// <summary>
        /// Points added since the icon last read them, modifier included.
        /// </summary>
        public int LastAddedScoresIncludeMod { get; set; }

        public void AddPoints(int points)
        {
            points = CurrentModificator.Apply(points);
            _points += points;
            LastAddedScoresIncludeMod += points;
            Save();
        }

        public int GetCollectedPointsFromSave()
        {
            return _points;
        }

        public CategoryData GetShopData()
        {
            return shop;
        }

        public Sprite GetCurrencySprite()
        {
            return currencySprite == null ? null : currencySprite.GetSource();
        }

        public void ActivateModificator(int seconds)
        {
            CurrentModificator.Activate(seconds);
            Save();
        }

        /// <summary>
        /// Buys the lot with the event's points when they suffice and it is not bought yet.
        /// </summary>
        public void OnShopElementClick(ShopElement shopElement)
        {
            if (shopElement.CanPurchase(SoftCurrencyType.CrossCurrency, _points))
            {
                _points -= shopElement.GetPrice(SoftCurrencyType.CrossCurrency);
                shopElement.Locked = false;
                Save();
            }
        }

        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            base.ApplyData(eventItem);
            _points = eventItem.GetValue(SpecialEventSaveKey.Points);
            CurrentModificator.EndTime = eventItem.GetValue(SpecialEventSaveKey.ModificatorEndTime);
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            base.UpdateData(eventItem);
            eventItem.SetValue(SpecialEventSaveKey.Points, _points);
            eventItem.SetValue(SpecialEventSaveKey.ModificatorEndTime, CurrentModificator.EndTime);
        }
    }
}
