/*
 * Handles last-chance analytics calls by building the matching DTO and passing it to
 * DevToDevSystem.Custom, which sends it under the attribute-declared event and parameter names.
 * Each event combines the caller's offer fields with shared context: active user segments, the
 * default match-3 level, depositor status and the major bundle version. GetUserSegments turns the
 * offer manager's segment strings into integers. It is a ScriptableObject asset, created from the
 * asset menu.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;

namespace SpecialEvents.Analytics
{
    [CreateAssetMenu(fileName = "LastChanceAnalytics", menuName = "Scriptable Objects/Analytics/LastChanceAnalytics")]
    public class LastChanceAnalyticsImpl : ScriptableObject, IEventHandler, ILastChanceAnalytics
    {
        public void OnLastChanceOfferPurchase(string prize, int timeToEnd, int price)
        {
            var eventData = new LastChanceOfferPurchaseDto()
            {
                segments = GetUserSegments(),
                prize = prize,
                timeToEnd = timeToEnd,
                price = price,
                levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
                isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor(),
                bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt
            };
            
            // The DTO's attributes supply the event name and the parameter keys.
            MonoSingleton<DevToDevSystem>.Instance.Custom(eventData);
        }

        public void OnLastChanceOfferShowUp(string prizeShowed, int timeToEnd,int isAuto)
        {
            var eventData = new LastChanceOfferShowUpDto()
            {
                segments = GetUserSegments(),
                prizeShowed = prizeShowed,
                timeToEnd = timeToEnd,
                isAuto = isAuto,
                levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
                isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor(),
                bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt
            };
            MonoSingleton<DevToDevSystem>.Instance.Custom(eventData);
        }

        /// <summary>
        /// For example, segments {"3","vip","12"} give [3,12]. Strings that are not numbers, or are
        /// outside the int range, fail TryParse and are dropped.
        /// </summary>
        private int[] GetUserSegments()
        {
            IOfferManager offerManager = GameManager.Managers.OfferManagerGetter;

            IEnumerator<string> enumerator = offerManager.GetActiveSegemtns().GetEnumerator();
            List<int> result = new List<int>();
            int segment;
            while (enumerator.MoveNext())
            {
                if (int.TryParse(enumerator.Current, out segment))
                    result.Add(segment);
            }

            // No valid segments gives an empty array, not null.
            int[] segments = new int[result.Count];
            result.CopyTo(segments);
            return segments;
        }
    }
}
