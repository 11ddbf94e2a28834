using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Assets.Scripts.Network.MetaServer.Models
{
    /// <summary>
    /// The packs of a multi-offer, bought one after another in the store.
    /// </summary>
    [Serializable]
    public class MultiOffer
    {
        public MultiOfferPack[] Packs = new MultiOfferPack[0];
    }

    /// <summary>
    /// One pack: its store product (IapProducts), its rewards and the view prefab that shows it.
    /// </summary>
    [Serializable]
    public class MultiOfferPack
    {
        public string productKey;
        public string packView;
        public List<RewardSourceDto> RewardSources = new List<RewardSourceDto>();

        public IIapProduct Product
        {
            get { return IapController.Instance.ProductsStorage.GetItemByProductKey(productKey); }
        }

        /// <summary>
        /// The store price, in dollars ("$4.99").
        /// </summary>
        public string Price
        {
            get { return "$" + Product.PriceUsd.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        public GameObject GetPackView()
        {
            return Resources.Load<MultiOfferPackView>(packView).gameObject;
        }
    }
}
