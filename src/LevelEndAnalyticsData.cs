using System;
using System.Collections.Generic;
using Match3Engine;

/// <summary>
/// What the level completed and failed events report besides the level id; a null streak step or
/// recovery time is not sent.
/// </summary>
public class LevelEndAnalyticsData
{
    public DateTime levelDate;
    public bool isTutorial;
    public List<CollectingProgressData> collectProgress;
    public int movesLeftTotal;
    public int movesTotal;
    public int durationSeconds;
    public Dictionary<BoosterType, int> boostUsage;
    public int refillCount;
    public int coinsSpent;
    public int goldValue;
    public int coinsEarned;
    public bool newDepositor;
    public float gross;
    public bool isDepositor;
    public Match3Type match3Type;
    public string match3Key;
    public LevelCompletedType completedType;
    public int? streakStep;
    public string abGroup;
    public int infinityLivesOnStart;
    public bool isInfinityBoosterUsed;
    public int? noHeartsRecoveryTimeLeft;
}
