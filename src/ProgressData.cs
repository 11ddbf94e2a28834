using GameDevWare.Serialization;

/// <summary>
/// The player's progress (SavesData "Progress"): hearts and unlimited lives, streaks, play time and
/// sign-ins, update rewards. Zero, false and empty values are left out of the text.
/// LastUpdateTime is not saved: after a load it starts from SaveTime (ProgressBlockSerializer).
/// </summary>
[TypeSerializer(typeof(ProgressBlockSerializer))]
public class ProgressData
{
    [ExtendedDataMember("h")]
    public int Hearts;

    /// <summary>
    /// A copy of the coins the currency keeps, taken at each save (UpdateBlock).
    /// </summary>
    [ExtendedDataMember("c")]
    public int Coins;

    [ExtendedDataMember("st")]
    public int Stars;

    [ExtendedDataMember("m3")]
    public int Match3Level;

    [ExtendedDataMember("wh")]
    public bool WaitingForNextHeart;

    [ExtendedDataMember("nh")]
    public int NextHeartRecoveryTime;

    [ExtendedDataMember("ild")]
    public int InfLeftDuration;

    [ExtendedDataMember("iet")]
    public int InfEndTime;

    [ExtendedDataMember("im3")]
    public int InfM3Level;

    [ExtendedDataMember("im3c")]
    public bool InfM3LevelCompleted;

    [ExtendedDataMember("ws")]
    public int WinningStreak;

    [ExtendedDataMember("ls")]
    public int LosingStreak;

    [ExtendedDataMember("us")]
    public int UnwinUnloseStreak;

    [ExtendedDataMember("sv")]
    public int SaveTime;

    [ExtendedDataMember("ct")]
    public int CreateTime;

    public int LastUpdateTime;

    [ExtendedDataMember("pd")]
    public float PlayDuration;

    [ExtendedDataMember("sc")]
    public int SignInCount;

    [ExtendedDataMember("r")]
    public int Retention;

    [ExtendedDataMember("efb")]
    public bool EverLoginToFacebook;

    [ExtendedDataMember("fbr")]
    public bool FbRewardReceived;

    [ExtendedDataMember("av")]
    public int CurrentAndroidVersion;

    [ExtendedDataMember("iv")]
    public int CurrentIOSVersion;

    [ExtendedDataMember("gru")]
    public bool GetRewardForUpdate;

    [ExtendedDataMember("urr")]
    public bool UpdRewardRecieved;

    /// <summary>
    /// Older daily bonus state, read once to seed DailyBonusBlock.
    /// </summary>
    [ExtendedDataMember("dbc")]
    public int DailyBonusCounter;

    [ExtendedDataMember("dbt")]
    public int LastTimeUpdatedDailyBonus;

    /// <summary>
    /// A new player starts with full hearts at match-3 level 1. CreateTime and SignInCount stay 0
    /// for SavesData.Update to fill.
    /// </summary>
    public void FillByStartValues()
    {
        Hearts = ResourceManager.GetGameSettings().maxHearts;
        Match3Level = 1;
    }

    /// <summary>
    /// Before a save: copies the coins from the currency.
    /// </summary>
    public void UpdateBlock()
    {
        Coins = GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins);
    }

    public void AddSignInCount()
    {
        SignInCount++;
    }

    /// <summary>
    /// Called when the calendar day moves on. None of the values above is counted per day (the
    /// daily bonus, ads and roulette keep their own blocks), so there is nothing to clear here.
    /// </summary>
    public void ResetCurrentDayValues()
    {
    }
}
