using Assets.Scripts.Network.MetaServer.Models;
using TriggerOffers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One pack of a multi-offer dialog: its price and rewards, bought (marked) or buyable when it is
/// the next one.
/// </summary>
public class MultiOfferPackView : MonoBehaviour
{
    [SerializeField] protected FormatTextSetter _priceTextSetter;
    [SerializeField] protected Transform _rewardsLayout;
    [SerializeField] protected UnityEvent _onInit = new UnityEvent();
    [SerializeField] private Button _buyButton;
    [SerializeField] private GameObject _purchasedMark;

    protected MultiOfferEventItem _eventItem;
    protected int _packIndex;

    public virtual void Init(MultiOfferEventItem eventItem, int packIndex)
    {
        _eventItem = eventItem;
        _packIndex = packIndex;
        MultiOfferPack pack = _eventItem.CurrentOffer.Packs[_packIndex];
        _priceTextSetter.SetText(pack.Price);
        foreach (RewardSourceDto rewardSource in pack.RewardSources)
        {
            if (rewardSource.source.GetUiPrefab() != null)
            {
                Instantiate(rewardSource.source.GetUiPrefab(), _rewardsLayout).GetComponent<UiReward>().SetReward(rewardSource.amount);
            }
        }
        _onInit.Invoke();
        UpdateView();
        _eventItem.OnModelUpdate += UpdateView;
    }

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
