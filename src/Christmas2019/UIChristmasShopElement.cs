/*
 * A single Christmas shop tile bound to a ShopElement origin. Init sets the item and currency
 * icons and shows the cross-currency price, or hides both price and currency icon when the price
 * is zero or less. It also switches between the locked and purchased backgrounds according to the
 * element's purchased state. Clicking purchase hands the shop element to the event item stored by
 * Init, so Init must run first.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

namespace Christmas2019
{
    public class UIChristmasShopElement : UILockedObject
    {
        [SerializeField]
        private Image _currencyIcon;
        [SerializeField]
        private TextMeshProUGUI _priceText;
        [SerializeField]
        private GameObject _lockedBack;
        [SerializeField]
        private GameObject _purchasedBack;

        private bool _canPurchase;
        private bool _enoughForPurchase;

        private ChristmasEventItem _eventItem;

        public void Init(ChristmasEventItem eventItem, Sprite icon, Sprite currencySprite, bool enoughForPurchase)
        {
            _eventItem = eventItem;

            SetIcon(icon);
            SetCurrencyIcon(currencySprite);

            var shopElement = this.CastOrigin<ShopElement>();
            
            SetPrice(shopElement.GetPrice(SoftCurrencyType.CrossCurrency));

            var purchasedStatus = shopElement.IsPurchased();
            _lockedBack.gameObject.SetActive(!purchasedStatus);
            _purchasedBack.gameObject.SetActive(purchasedStatus);

            _enoughForPurchase = enoughForPurchase;
            // Purchasable only with enough points and not yet bought: enough points on an already
            // purchased item gives false.
            _canPurchase = enoughForPurchase && !purchasedStatus;
        }

        public void SetIcon(Sprite sp)
        {
            PhotoImage.sprite = sp;
        }

        public void SetCurrencyIcon(Sprite sp)
        {
            _currencyIcon.sprite = sp;
        }
        public void SetPrice(int price)
        {
            // A free item (price 0) hides both the price text and the currency icon instead of
            // showing 0.
            if(price > 0)
            {
                _priceText.text = price.ToString();
            }
            else
            {
                _priceText.gameObject.SetActive(false);
                _currencyIcon.gameObject.SetActive(false);
            }
        }

        public void PurchaseElement()
        {
            var shopElement = this.CastOrigin<ShopElement>();
			
            _eventItem.OnShopElementClick(shopElement);
        }
    }
}
