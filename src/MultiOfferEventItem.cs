using Assets.Scripts.Network.MetaServer.Models;
using UnityEngine;

/// <summary>
/// An event selling its offer's packs in the store, one after another; buying the last one gives
/// the event's extra reward (CustomizationExtraRewardPart) and ends the event.
/// </summary>
[CreateAssetMenu(menuName = "SpecialEvent/MultiOfferEventItem")]
public class MultiOfferEventItem : SpecialEventItem
{
    public MultiOffer offer = new MultiOffer();
    public string rewardPopupName;

    private int _currentPackIndex;

    public MultiOffer CurrentOffer
    {
        get { return offer; }
    }

    public bool IsAutoOpened { get; set; }

    /// <summary>
    /// Whether the pack bought last was the offer's last one.
    /// </summary>
    public bool IsLastPack { get; private set; }

    /// <summary>
    /// The packs bought, which is also the index of the one to buy next.
    /// </summary>
    public int GetTotalPacksPurchased()
    {
        return _currentPackIndex;
    }

    public override bool IsAvailable()
    {
        return base.IsAvailable() && _currentPackIndex < offer.Packs.Length;
    }

    /// <summary>
    /// Buys the pack in the store if it is the next one; once paid, its rewards are given and the
    /// event's views hear of it.
    /// </summary>
    public void BuyPack(int packIndex)
    {
        if (packIndex != _currentPackIndex || !IsAvailable())
        {
            return;
        }
        MultiOfferPack pack = offer.Packs[packIndex];
        IapController.Instance.BuyProductID(pack.Product, (product, result) =>
        {
            if (result != TXN_RESULT.SUCCESS)
            {
                return;
            }
            foreach (RewardSourceDto reward in pack.RewardSources)
            {
                reward.source.Give(reward.amount);
            }
            _currentPackIndex++;
            IsLastPack = _currentPackIndex == offer.Packs.Length;
            if (IsLastPack && GetPart<CustomizationExtraRewardPart>() != null)
            {
                GetPart<CustomizationExtraRewardPart>().GiveReward();
            }
            Save();
        });
    }

    public void OpenRewardDialog()
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(rewardPopupName, null, this);
    }

    public override void ApplyData(SpecialEventSaveItem eventItem)
    {
        base.ApplyData(eventItem);
        _currentPackIndex = eventItem.GetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex);
    }

    public override void UpdateData(SpecialEventSaveItem eventItem)
    {
        base.UpdateData(eventItem);
        eventItem.SetValue(SpecialEventSaveKey.MultiOfferCurrentPackIndex, _currentPackIndex);
    }
}
