using TriggerOffers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One pack of a multi-offer dialog: its price and rewards, bought (marked) or buyable when it is
/// the next one.
/// </summary>
public abstract class MultiOfferPackView : MonoBehaviour
{
    [SerializeField] protected FormatTextSetter _priceTextSetter;
    [SerializeField] protected Transform _rewardsLayout;
    [SerializeField] protected UnityEvent _onInit = new UnityEvent();
    [SerializeField] private Button _buyButton;
    [SerializeField] private GameObject _purchasedMark;

    protected MultiOfferEventItem _eventItem;
    protected int _packIndex;

    public abstract void Init(MultiOfferEventItem eventItem, int packIndex);

    protected virtual void UpdateView()
    {
        int bought = _eventItem.GetTotalPacksPurchased();
        _purchasedMark.SetActive(_packIndex < bought);
        _buyButton.interactable = _packIndex == bought;
    }

    /// <summary>
    /// The buy button.
    /// </summary>
    public void OnBuyButtonClick()
    {
        _eventItem.BuyPack(_packIndex);
    }

    private void OnDestroy()
    {
        if (_eventItem != null)
        {
            _eventItem.OnModelUpdate -= UpdateView;
        }
    }
}
