/*
 * A multi-offer pack view for the Christmas event that spawns a reward prefab for each reward
 * source that has a UI prefab. It shows a modifier badge when the pack contains a
 * ModificatorRewardSource; otherwise the badge is hidden and the rewards layout moves to a
 * configured position.
 */
using System.Linq;
using TMPro;
using UnityEngine;

public class ChristmasMultiOfferPackView : MultiOfferPackView
{
    [SerializeField]
    private GameObject _modificatorGO;
    [SerializeField]
    private TMP_Text _modificatorText;
    [SerializeField]
    private Vector2 _rewardsPositionWithoutModificator = new Vector2(0, 50);
    
    public override void Init(MultiOfferEventItem eventItem, int packIndex)
    {
        _eventItem = eventItem;
        _packIndex = packIndex;
        var pack = _eventItem.CurrentOffer.Packs[_packIndex];

        _priceTextSetter.SetText(pack.Price);

        foreach(var rewardSource in pack.RewardSources)
        {
            if(rewardSource.source.GetUiPrefab() != null)
            {
                var rewardObject = Instantiate(rewardSource.source.GetUiPrefab(), _rewardsLayout);
                var element = rewardObject.GetComponent<UiReward>();
                element.SetReward(rewardSource.amount);
            }
            
        }
        // Matches the exact runtime type, so subclasses of ModificatorRewardSource are not found;
        // only the first match is used.
        RewardSourceDto modificator = pack.RewardSources.ToList().Find(x => x.source.GetType() == typeof(ModificatorRewardSource));
        if (modificator != null)
        {
            ShowModificator(modificator.amount);
        }
        else
        {
            HideModificator();
        }

        _onInit.Invoke();
        UpdateView();
        // Subscribes after the first UpdateView, so later model changes refresh the view.
        _eventItem.OnModelUpdate += UpdateView;
    }

    private void ShowModificator(int amount)
    {
        _modificatorGO.SetActive(true);
        // Whole minutes of the amount in seconds, e.g. 150 shows as 2.
        _modificatorText.text = (amount / Constants.SEC_IN_MINUTE).ToString();
    }

    private void HideModificator()
    {
        _modificatorGO.SetActive(false);
        // Only the hidden case moves the layout; when the badge is shown, the layout keeps its
        // existing position.
        _rewardsLayout.transform.localPosition = _rewardsPositionWithoutModificator;
    }

    protected override void UpdateView()
    {
        base.UpdateView();
    }
}
