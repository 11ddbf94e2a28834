/*
 * Dialog for a multi-offer special event. It spawns one pack view per offer pack, shows the
 * current reward as a skin or a building image, and keeps the progress bar and coin count current.
 * OpenWindow subscribes UpdateView and then OnOpenRewardDialog to the event's OnModelUpdate, so
 * each model update first refreshes the view and then closes this dialog and opens the reward
 * dialog. When the last pack is bought, the reward animation plays first. Close detaches both
 * handlers and is ignored while the animation holds _canClose false.
 */
using System;
using Assets.Scripts.Network.MetaServer.Models;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

public class MultiOfferEventDialogNew : BaseDialogEventDialog<MultiOfferEventItem>
{
    [SerializeField] private UiTimer _timer;
    [SerializeField] private RectTransform _packsRoot;
    [SerializeField] private ProgressView _progressBar;
    [SerializeField] private TMP_Text _coinsCountTextElement;


    [Header("Rewards")] [SerializeField] private MultiOfferRewardView _skinReward;
    [SerializeField] private MultiOfferRewardView _buildingReward;

    [Header("Animation")] 
    [SerializeField] private Animator _animator;
    [SerializeField] private string _triggerName;
    [SerializeField] private float _animationTime;


    private MultiOffer _offer;
    private UIShopElementData _currentReward;

    public override void OpenWindow(MultiOfferEventItem specialEvent, UISpecialEventParams parameters = null)
    {
        _specialEvent = specialEvent;
        _offer = _specialEvent.CurrentOffer;
        var isTimedEvent = _specialEvent.IsTimedEvent();
        _timer.gameObject.SetActive(isTimedEvent);
        if(isTimedEvent) _timer.StartTimer(_specialEvent.GetSecondsLeft);

        for (var i = 0; i < _offer.Packs.Length; i++)
        {
            // Each pack view receives its index i, which ties it to _offer.Packs[i].
            var pack = Instantiate(_offer.Packs[i].GetPackView(), _packsRoot).GetComponent<MultiOfferPackView>();
            pack.Init(_specialEvent, i);
        }

        InitRewardView(_specialEvent.GetPart<CustomizationExtraRewardPart>().CurrentSkin);
            
        UpdateView();

        _specialEvent.OnModelUpdate += UpdateView;
        _specialEvent.OnModelUpdate += OnOpenRewardDialog;

        // Only non-null parameters with auto set mark the event as auto-opened; null parameters
        // count as a manual open.
        _specialEvent.IsAutoOpened = parameters != null && parameters.auto;

        EventManager.Instance.Call<IMultiOffersAnalytics>(x =>
        {
            x.OnOfferShowUp(_specialEvent);
        });
    }

    public void PlayRewardAnimation(Action onComplete)
    {
        // A null callback skips everything, including the animation.
        if (onComplete != null)
        {
            if (_animator != null)
            {
                // Close is refused until InvokeHelper fires after _animationTime; it then allows
                // closing again and runs the callback.
                _canClose = false;
                _progressBar.UpdateProgress(_specialEvent.GetTotalPacksPurchased());
                _animator.SetTrigger(_triggerName);
                InvokeHelper.Invoke(() =>
                {
                    _canClose = true;
                    onComplete.Invoke();
                }, _animationTime);
            }
            else
            {
                onComplete.Invoke();
            }
        }
    }

    [SerializeField] private string _stopTriggerName = "stop";
    private bool _canClose = true;
    public override void Close()
    {
        // Returning early keeps the handlers attached, so a close requested during the animation
        // is dropped; the Close inside OpenRewardDialog runs after _canClose is reset.
        if (!_canClose) return;
        base.Close();
        if (_specialEvent != null) {
            _specialEvent.OnModelUpdate -= UpdateView;
            _specialEvent.OnModelUpdate -= OnOpenRewardDialog;
        }
        // _animator may be unset, as PlayRewardAnimation allows.
        if (_animator != null)
        {
            _animator.SetTrigger(_stopTriggerName);
        }
    }

    private void InitRewardView(UIShopElementData reward)
    {
        // A null reward keeps any earlier _currentReward, and images are set only when both reward
        // views are assigned.
        if (reward == null) return;
        _currentReward = reward;
        if (_skinReward != null && _buildingReward != null)
        {
           // Unknown types are shown on the skin view, here and in UpdateReward.
           if (_currentReward.shopElementType == ShopElementType.CharacterSkin || _currentReward.shopElementType == ShopElementType.Unknown)
           {
               _skinReward.SetActive(true);
               _skinReward.SetImage(reward.AssetBundleSprite.GetSource());
               _buildingReward.SetActive(false);
           }
           else
           {
               _buildingReward.SetActive(true);
               _buildingReward.SetImage(reward.AssetBundleSprite.GetSource());
               _skinReward.SetActive(false);
           }
        }
        
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        switch (args.eventType)
        {
            case UIEventType.CoinsUpdated:
                // Only CoinsUpdated is handled, and its args are read as UIEventsValueChangedArgs.
                var currencyArgs = args as UIEventsValueChangedArgs;
                UpdateCoinsCount(currencyArgs.NewValue);
                break;
        }
    }

    private void UpdateView()
    {
        // Once the event is no longer available, nothing is refreshed.
        if (!_specialEvent.IsAvailable()) return;
        
        UpdateReward();
        // The bar lights one step per purchased pack, so 2 purchased packs light steps 0 and 1.
        _progressBar.UpdateProgress(_specialEvent.GetTotalPacksPurchased());
        UpdateCoinsCount(GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins));
    }

    private void OnOpenRewardDialog()
    {
        if (_specialEvent.IsLastPack)
        {
            PlayRewardAnimation(OpenRewardDialog);
        }
        else
        {
            OpenRewardDialog();
        }
    }

    private void OpenRewardDialog()
    {
        // Close runs before the reward dialog opens; when it proceeds, it detaches both handlers
        // from the event.
        Close();
        _specialEvent.OpenRewardDialog();
    }

    private void UpdateCoinsCount(int amount)
    {
        if (_coinsCountTextElement != null)
        {
            _coinsCountTextElement.text = amount.ToString();
        }
    }
    
    private void UpdateReward()
    {
        if (_currentReward != null)
        {
            // Only visibility changes here; the sprites set in InitRewardView stay as they were.
            var isSkin = _currentReward.shopElementType == ShopElementType.CharacterSkin || _currentReward.shopElementType == ShopElementType.Unknown;
            
            _skinReward.SetActive(isSkin);
            _buildingReward.SetActive(!isSkin);
        }
    }

}
