/*
 * Editor-created asset holding an array of VD shop entries, each pairing a needed point count with
 * a default and an elite reward pack.
 */
using System;
using UnityEngine;

namespace VD2020
{
    [CreateAssetMenu(fileName = "VDShopData", menuName = "SpecialEvent/VD2020/VDShopData")]
    public class VDShopData : ScriptableObject
    {
        public VDShopElement[] data;
    }
    
    [Serializable]
    public struct VDShopElement
    {
        public int needPoints;
        public SimpleRewardPack defaultRewardPack;
        public SimpleRewardPack eliteRewardPack;
    }
}
