/*
 * Reward animation for hearts. Init stores the amount and shows it on the counter. PlayAnimation
 * asks the shared RewardAnimController to fly elements along a Bezier curve from _startPosition to
 * the controller's hearts end point, with the stored amount as the total reward count. As each
 * element starts flying, the controller passes a count to the counter, and the returned promise
 * resolves when the flying finishes. KillAnimation stops the controller's reward animation.
 */
using RSG;
using UnityEngine;

namespace TriggerOffers
{
    public class HeartsViewRewardAnimation : ViewRewardAnimation
    {
        [SerializeField] private ViewCounter _counter;
        [SerializeField] private RectTransform _startPosition;
        [SerializeField] private RewardAnimSetting _flySettings;
        [SerializeField] private AssetBundleGameObject _flyPrefabSource;

        private int _amount;
        
        public override void Init(int amount)
        {
            _amount = amount;
            UpdateRewardCount(amount);
        }

        public override IPromise PlayAnimation()
        {
            var promise = new Promise();
            var flyAnimationArgs = new UIFlyingAnimParams()
            {
                startPoint = _startPosition.position,
                endPoint = MonoSingleton<RewardAnimController>.Instance.HeartsEndRect.position,
                totalRewardCount = _amount,
                flyingAnimType = FlyingElementAnimType.BezierCurve,
                flyingSettings = _flySettings,
                onElementFlyingStarted = UpdateRewardCount,
                onElementFlyingFinished = null,
                onFlyingFinished = promise.Resolve,
                spawnPrefab = _flyPrefabSource.GetSource()
            };
            MonoSingleton<RewardAnimController>.Instance.PlayRewardAnimation(flyAnimationArgs);
            return promise;
        }

        public override void KillAnimation()
        {
            MonoSingleton<RewardAnimController>.Instance.KillRewardAnimation();
        }

        private void UpdateRewardCount(int count)
        {
            _counter.SetCount(count);
        }
    }
}
