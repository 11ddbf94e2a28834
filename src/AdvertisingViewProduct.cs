/*
 * View for an advertised product that exposes its reward and purchase sub-views. Show and Hide
 * play the configured clip when an Animation and a clip name are both set. Otherwise they toggle
 * the GameObject directly. Either way, they then raise OnShowEvent or OnHideEvent.
 */
using TriggerOffers;
using UnityEngine;
using UnityEngine.Events;

public class AdvertisingViewProduct : TriggerOffers.View
{
    #region Unity fields

    [SerializeField] private ViewRewardRoot _viewRewardRoot;
    [SerializeField] private ViewPurchase _viewPurchase;
    [SerializeField] private Animation _animation;
    [SerializeField] private string _showAnimationName;
    [SerializeField] private string _hideAnimationName;

    #endregion

    public ViewRewardRoot ViewReward => _viewRewardRoot;
    public IViewPurchase ViewPurchase => _viewPurchase;

    public UnityEvent OnShowEvent;
    public UnityEvent OnHideEvent;

    public void Show()
    {
        if (_animation != null && !string.IsNullOrEmpty(_showAnimationName))
        {
            _animation.Play(_showAnimationName);
        }
        else
        {
            gameObject.SetActive(true);
        }
        OnShowEvent?.InvokeNullable();
    }

    public void Hide()
    {
        // When a hide clip is set, this code does not deactivate the object. The hide event fires
        // as soon as the clip starts, not when it ends.
        if (_animation != null && !string.IsNullOrEmpty(_hideAnimationName))
        {
            _animation.Play(_hideAnimationName);
        }
        else
        {
            gameObject.SetActive(false);
        }
        OnHideEvent?.InvokeNullable();
    }
}
