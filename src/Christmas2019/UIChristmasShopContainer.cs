/*
 * Fills the Christmas shop panel with pooled elements, one per entry in the event's shop data.
 * Init must run before UpdateContainer, because it creates the pool that builds copies of the
 * element template under the elements root. Each update first returns every current element to the
 * pool. Then, for each shop entry, it looks up the shop element by id, checks whether the player's
 * collected event points cover its cross-currency price, picks an icon and initialises the
 * element. On destroy, the active elements are destroyed and the pool is cleared.
 */
namespace Christmas2019
{
    using System.Collections.Generic;
    using GD;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIChristmasShopContainer : UIContainer<UIChristmasShopElement, BaseLockedObject>
    {
        /// <summary>
        /// Bundle and asset names of the sprite collection that supplies per-item icons; it is
        /// fetched again on every UpdateContainer.
        /// </summary>
        [SerializeField]
        private string _shopIconsAssetName = "ShopItemsSpriteCollection";
        [SerializeField]
        private string _shopIconsBundleName = "event_christmas2019";

        private MonoPool<UIChristmasShopElement> _pool;
        /// <summary>
        /// Elements currently shown; GetShopItems returns this same list, so callers see it cleared
        /// and refilled on each update.
        /// </summary>
        private List<UIChristmasShopElement> _elements = new List<UIChristmasShopElement>();
        
        protected override string GetKey(BaseLockedObject origin)
        {
            return origin.Id;
        }

        private void OnDestroy()
        {
            ClearPool();
        }

        public void Init()
        {
            _pool = new MonoPool<UIChristmasShopElement>(() => Instantiate(elementTemplate, elementsRoot));
        }
        
        public void UpdateContainer(ChristmasEventItem eventItem)
        {
            HideElements();
            CategoryData shopData = eventItem.GetShopData();
            var shopIconsData = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<SpriteCollection>(_shopIconsBundleName, _shopIconsAssetName, false);

            // With no shop data, the container stays empty after the old elements are hidden.
            if(shopData != null)
            {
                Sprite currencySprite = eventItem.GetCurrencySprite();
                for(int index = 0; index < shopData.data.Length; index++)
                {
                    var data = shopData.data[index];
                    var element = _pool.GetObject();
                    element.Origin = GetOrigin(data);
                    
                    // Compares the saved collected points with the cross-currency price; the
                    // purchased state is handled separately in the element's Init.
                    var canPurchaseStatus = element.CastOrigin<ShopElement>()
                        .CanPurchase(SoftCurrencyType.CrossCurrency, eventItem.GetCollectedPointsFromSave());

                    element.Init(eventItem, GetShopElementIcon(data, shopIconsData), currencySprite, canPurchaseStatus);
                    _elements.Add(element);
                }
            }
        }

        private ShopElement GetOrigin(UIShopElementData shopElData)
        {
            return MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopElData.id);
        }

        /// <summary>
        /// Prefers the first sprite of the collection group keyed by the entry id; a missing
        /// collection, a missing group or an empty group falls back to the entry's asset bundle
        /// sprite, or null when the entry has none.
        /// </summary>
        private Sprite GetShopElementIcon(UIShopElementData shopElData, SpriteCollection shopIconsData)
        {
            if (shopIconsData != null)
            {
                var spriteGroup = shopIconsData.GetSpriteGroup(shopElData.id);
                if (spriteGroup != null)
                {
                    if (spriteGroup.sprites.Length > 0)
                    {
                        return spriteGroup.sprites[0];
                    }
                }
            }
            
            return shopElData.AssetBundleSprite == null ? null : shopElData.AssetBundleSprite.GetSource();
        }
        
        private void HideElements()
        {
            for(int index = 0; index < _elements.Count; index++)
            {
                // Each element is reset before it goes back to the pool.
                _elements[index].Reset();
                _pool.TakeObject(_elements[index]);
            }
            
            _elements.Clear();
        }
        
        private void ClearPool()
        {
            for(int count = _elements.Count, counter = 0; counter < count; counter++)
            {
                // Destroys only the active elements; the pool clears its own objects in the call
                // below.
                Destroy(_elements[counter]);
            }
            
            _elements.Clear();
            _pool.ClearPool();
        }

        public List<UIChristmasShopElement> GetShopItems()
        {
            return _elements;
        }
    }
}
