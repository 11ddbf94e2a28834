using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game rules tuned outside the code (hearts, update reward, return bonus, drag thresholds), shipped as the
/// Resources asset "GameSettings".
/// </summary>
public class GameSettings : ScriptableObject
{
    public int maxHearts;
    /// <summary>Seconds for one heart to come back.</summary>
    public int heartRecoveryTime;
    /// <summary>Longest wait in seconds for the next heart; 0 turns the cap off.</summary>
    public int maxHeartRecoveryTime;
    /// <summary>Absence in days that earns a return bonus, checked in this order.</summary>
    public List<int> rewardDays = new List<int>();
    public bool getRewardForUpdate;
    /// <summary>The newest app version codes; 0 means none is configured.</summary>
    public int actualAndroidVersion;
    public int actualIOSVersion;
    public bool activateFAQButton;
    /// <summary>Pixels a touch must move before it drags, in the garden and in match-3.</summary>
    public int sceneDragThreshold;
    public int match3DragThreshold;
    /// <summary>The match-3 level that asks for feedback once; 0 never asks.</summary>
    public int userFeedbackLevel;
    public List<BoosterSettings> boosters = new List<BoosterSettings>();

    [System.Serializable]
    public class BoosterSettings
    {
        public BoosterType type;
        public int price;
        public int unlockLevel;
    }

    /// <summary>
    /// A deal offered when a level is lost: more turns for coins, one of the deal's packages.
    /// </summary>
    [System.Serializable]
    public class DealForFail
    {
        public int PackageIndex;
        public int price;
    }

    /// <summary>Coins for one booster; 0 for a booster with no settings.</summary>
    public int GetBoosterPrice(BoosterType type)
    {
        BoosterSettings booster = boosters.Find(x => x.type == type);
        return booster == null ? 0 : booster.price;
    }

    public int GetBoosterUnlockLevel(BoosterType type)
    {
        BoosterSettings booster = boosters.Find(x => x.type == type);
        return booster == null ? 0 : booster.unlockLevel;
    }
}
