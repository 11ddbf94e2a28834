/*
 * Gathers per-level statistics for a match-3 level and sends them to AnalyticsController as a
 * level-start event and a completed or failed event. The constructor captures the level id,
 * challenge id, A/B group and match-3 type. OnLevelStart then stores the start time, sends the
 * start event and takes the collect goals and infinity-lives seconds. Gameplay callbacks add to
 * counters between start and end. The owner fills the public purchase fields and calls
 * UpdateMovesCount before TrackLevelCompleted or TrackLevelFailed, which pack everything into a
 * LevelEndAnalyticsData. Skipping OnLevelStart leaves the start time at zero, so the reported
 * duration covers the whole run since the app started.
 */
using Assets.Scripts.Core;
using M3Tournaments;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Match3Engine;
using Match3Engine.FUE;

public class Match3LevelAnalyticsCollector
{
    private LevelLogic _levelLogic;
    private CollectingProgressData[] _collectData;
    private float _analyticsStartTime;
    private int _turnsRefillCount;
    private int _returnLizardCount;
    /// <summary>
    /// Number of uses per booster type. The same dictionary object goes into both the start and the
    /// end payloads.
    /// </summary>
    private Dictionary<BoosterType, int> _boostsUsage = new Dictionary<BoosterType, int>();
    /// <summary>
    /// Set to true in the constructor. Every tracking path and most counters check it together with
    /// AnalyticsController.HasInstance.
    /// </summary>
    private bool _enabled;
    private int _m3LevelId;
    private string _challengeId;
    private string _abGroup;
    private int _boostersUsed;
    private int _refillCount;
    private int _coinsSpent;
    private int _goldValue;
    private int _losingStreak;
    private int _tilesCollected;
    private int _bombsExploded;
    private int _fruitmixesUsed;
    private string _mechString;
    /// <summary>
    /// Moves left, copied from the level logic only when UpdateMovesCount runs. It stays 0 until
    /// then.
    /// </summary>
    private int _cachedMovesCount;
    private bool _isTutorial;
    private Match3Type _match3Type;
    private int _infinityLivesOnStart;
    private bool _isInfinityBoosterUsed;
    /// <summary>
    /// Nullable, so the end payload can report null when SetStreakStep was never called for this
    /// level.
    /// </summary>
    private int? _streakStep;

    /// <summary>
    /// Public fields written by the owner just before an end event. GetLevelEndAnalyticsData reads
    /// coinsEarned, newDepositor and gross.
    /// </summary>
    public int coinsEarned;
    public int keysEarned;
    public bool newDepositor;
    public float gross;

    public Match3LevelAnalyticsCollector(LevelLogic levelLogic)
    {
		_levelLogic = levelLogic;
        _match3Type = LevelLoadController.Match3Type;
        _enabled = true;
        _challengeId = AnalyticsUtils.GetChallengeId();
        _m3LevelId = _levelLogic.CurrLevelId;
        _losingStreak = MonoSingleton<StorageController>.Instance.Progress.LosingStreak;
        _abGroup = GameManager.Match3Module.CurrentLevelAbGroup;
    }

    /// <summary>
    /// Every paid retry: move refills plus lizard returns, for example 2 refills + 1 return = 3.
    /// </summary>
    private int TotalTries => _turnsRefillCount + _returnLizardCount;

    public void OnLevelStart()
    {
        _analyticsStartTime = Time.time;
        TrackLevelStart();

        var mechanicsCollector = new MechanicsCollector();
        mechanicsCollector.CollectMechanics(MonoSingleton<FieldAssistant>.Instance.fieldData);
        _mechString = mechanicsCollector.MechanicsToString();

        var collectLogic = _levelLogic as CollectLevelLogic;
        if (collectLogic != null)
        {
            _collectData = collectLogic.Collecting;
        }

        // Clamped at 0, so a negative time left is reported as 0.
        _infinityLivesOnStart = Mathf.Max(MonoSingleton<GameController>.Instance.GetTimeLeftNotLoseHearts(), 0);
    }

    public void OnTurnsRefill(GameSettings.DealForFail deal)
    {
        // This counter grows even when analytics is off. _refillCount below grows only when the
        // event is actually sent.
        _turnsRefillCount++;

		//Analytics
        if (_enabled && MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackUseTurnsRefill(deal.PackageIndex, deal.price);

            _refillCount++;
            // A refill's price counts both as coins spent and as gold value.
            _coinsSpent += deal.price;
            _goldValue += deal.price;
        }
    }

    public void OnLizardReturn(int price)
    {
        _returnLizardCount++;

        // Analytics
        if (_enabled && MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackUseReturnLizard(price);

            _coinsSpent += price;
            _goldValue += price;
        }
    }

    public void OnUseBooster(BoosterType type)
    {
        if (_enabled && MonoSingleton<AnalyticsController>.HasInstance)
        {
            // The total goes up for every use. _boostsUsage keeps a separate count for each type,
            // for example two hammers and one shuffle give {hammer:2, shuffle:1} and a total of 3.
            _boostersUsed++;
            // Update unique usage count
            if (_boostsUsage.ContainsKey(type))
            {
                _boostsUsage[type]++;
            }
            else
            {
                _boostsUsage.Add(type, 1);
            }

            // Gold value adds the booster's configured price from game settings. Coins spent is
            // not changed here.
            _goldValue += ResourceManager.GetGameSettings().GetBoosterPrice(type);
        }
    }

    public void OnUseInfinityBooster(BoosterType type)
    {
        if (_enabled)
        {
            _isInfinityBoosterUsed = true;
        }
    }

    public void UpdateMovesCount()
    {
        _cachedMovesCount = _levelLogic.MovesCount;
    }

    public void OnTilesCollected(int count)
    {
        _tilesCollected += count;

        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.LogFormat("Achievement Tiles Collected - {0} ( +{1} )", _tilesCollected, count);
        }
    }

    public void OnBombsExploded(int count)
    {
        _bombsExploded += count;
    }

    public void OnFruitmixesUsed(int count)
    {
        _fruitmixesUsed += count;
    }

    public void SetStreakStep(int streakStep)
    {
        _streakStep = streakStep;
    }

    public void AddCoinsSpent(int add)
    {
        _coinsSpent += add;
    }

    public void OnTutorStepSeen(FUEMechanic mechanic, int index)
    {
        _isTutorial = true;
    }

    public void OnTutorStepDone(FUEMechanic mechanic, int index)
    {
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            // This method does not check _enabled. It only needs an AnalyticsController instance.
            MonoSingleton<AnalyticsController>.Instance.SendMatch3FUE(mechanic.key, index);
            if (mechanic.tournamentSteps != null && mechanic.tournamentSteps.Length > 0)
            {
                // The step index is also used as an index into tournamentSteps. Only entries
                // greater than 0 send a tournament tutorial event.
                int tournamentFUEIndex = mechanic.tournamentSteps[index];
                if (tournamentFUEIndex > 0)
                {
                    MonoSingleton<AnalyticsController>.Instance.TrackTournamentTutorialSequence(tournamentFUEIndex);
                }
            }
        }
    }

    // Analytics methods
    public void TrackLevelCompleted()
    {
		//Analytics
        if (_enabled && MonoSingleton<AnalyticsController>.HasInstance)
        {
            LevelEndAnalyticsData levelEndData = GetLevelEndAnalyticsData(LevelCompletedType.Completed);
            MonoSingleton<AnalyticsController>.Instance.TrackLevelCompleted(_m3LevelId, levelEndData);
        }
    }

    public void TrackLevelFailed(LevelCompletedType levelCompletedType)
    {
		//Analytics
        if (_enabled && MonoSingleton<AnalyticsController>.HasInstance)
        {
            LevelEndAnalyticsData levelEndData = GetLevelEndAnalyticsData(levelCompletedType);
            MonoSingleton<AnalyticsController>.Instance.TrackLevelFailed(_m3LevelId, levelEndData);
        }
    }

    private void TrackLevelStart()
    {
        //Analytics
        if (_enabled && MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackLevelStart(_m3LevelId, GetLevelStartAnalyticsData());
        }
    }

    /// <summary>
    /// Adds up the remaining-work score from the collect goals and the mini logics. A level counts
    /// as near win at 3 or less. For example, 5 cherries left give 1.5 and 2 yogurts on the field
    /// give 2, for 3.5, so it is not near win.
    /// </summary>
    private bool IsLevelNearWin()
    {
        float coef = CalculateIncompletedCoef();
        return coef <= 3f;
    }

    private float CalculateIncompletedCoef()
    {
        float result = 0f;

        var collectLogic = _levelLogic as CollectLevelLogic;
        if (collectLogic != null)
        {
            result += CalculateIncompletedCoef(collectLogic);
        }

        var miniLogics = MonoSingleton<MiniLogicAssistant>.Instance.GetMiniLogics();

        foreach (var miniLogic in miniLogics)
        {
            result += CalculateIncompletedCoef(miniLogic);
        }

        return result;
    }

    /// <summary>
    /// Only yogurt mini logics add anything: 1 point for each yogurt still on the field. Other mini
    /// logics add 0.
    /// </summary>
    private float CalculateIncompletedCoef(LevelMiniLogic miniLogic)
    {
        if (miniLogic is YogurtMiniLogic)
        {
            var yogurts = GameManager.Match3Module.FieldManager.Match3Field.GetItems<Yogurt>();
            var missingYogurtsCount = yogurts?.Count ?? 0;
            return missingYogurtsCount * 1f;
        }

        return 0f;
    }

    private float CalculateIncompletedCoef(CollectLevelLogic collectLogic)
    {
        float result = 0f;

        for (int i = 0; i < collectLogic.Collecting.Length; i++)
        {
            CollectingProgressData data = collectLogic.Collecting[i];
            // Goals already met or overshot (missing ≤ 0) are skipped.
            int missing = data.need - data.collected;
            if (missing > 0)
            {
                var chipType = (ChipType)data.id;

                if (chipType == ChipType.ColorBlock)
                {
                    // A color block goal adds the score of all color blocks on the field once,
                    // whatever the missing count is.
                    result += GetIncompletedCoefForColorBlocks();
                    continue;
                }

                result += missing * GetCoefByChipType(chipType);
            }
        }

        return result;
    }

    private float GetIncompletedCoefForPhotos()
    {
        var photosCount = 0;
        return photosCount * 0.5f;
    }
    
    private float GetIncompletedCoefForColorBlocks()
    {
        var colorBlocks = GameManager.Match3Module.FieldManager.Match3Field.GetChips<ColorBlock>();
        if (colorBlocks != null && colorBlocks.Count > 0)
        {
            // Blocks with level 0 or lower add nothing. Other blocks add the constant for their
            // level.
            return colorBlocks.Sum(x => x.GetLevel <= 0 ? 0f : AnalyticsConstants.GetStatsMissingColorBlock(x.GetLevel));
        }

        return 0f;
    }

    /// <summary>
    /// Yields the grid column by column (x outer, y inner). A null array yields nothing.
    /// </summary>
    private IEnumerable<T> GetItems<T>(T[,] array, int width, int height)
    {
        if (array != null)
        {
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    yield return array[x, y];
                }
            }
        }
    }
    
    /// <summary>
    /// Points for each missing item: fruits and photos 0.3, nut, ground, lizard and ladybug 1, jam
    /// 3, anything else 0.
    /// </summary>
    private float GetCoefByChipType(ChipType chipType)
    {
        switch (chipType)
        {
            case ChipType.Cherry:
            case ChipType.Apple:
            case ChipType.Bilberry:
            case ChipType.Lemon:
            case ChipType.Grape:
            case ChipType.Raspberry:
            case ChipType.Photo:
                return 0.3f;
            case ChipType.Nut:
                return 1f;
            case ChipType.Ground:
                return 1f;
            case ChipType.Lizard:
                return 1f;
            case ChipType.Jam:
                return 3f;
            case ChipType.Ladybug:
                return 1f;
        }
        return 0f;
    }

    private LevelStartAnalyticsData GetLevelStartAnalyticsData()
    {
        var analyticsData = new LevelStartAnalyticsData();
        // Passes the dictionary itself, so counts added after the start event also show through
        // this object.
        analyticsData.boostUsage = _boostsUsage;
        analyticsData.challengeId = _challengeId;
        analyticsData.match3Type = _match3Type;
        return analyticsData;
    }

    private LevelEndAnalyticsData GetLevelEndAnalyticsData(LevelCompletedType levelCompletedType)
    {
        var analyticsData = new LevelEndAnalyticsData();

        // data
        LevelDataSO levelData = MonoSingleton<LevelLoadController>.Instance.currLevelData;
        // A missing asset or an empty levelDate string sends 0 to ParseIntDate. Otherwise the
        // string is parsed as an integer.
        analyticsData.levelDate = DateTimeUtils.ParseIntDate(levelData != null && !string.IsNullOrEmpty(levelData.levelDate) ? int.Parse(levelData.levelDate) : 0);
        analyticsData.isTutorial = _isTutorial;
        if (_collectData != null)
        {
            analyticsData.collectProgress = new List<CollectingProgressData>();
            for (int i = 0; i < _collectData.Length; i++)
            {
                analyticsData.collectProgress.Add(_collectData[i]);
            }

            // Moves the lizard goal to the front of the list: [Apple, Lizard, Nut] becomes
            // [Lizard, Apple, Nut].
            var lizardGoal = analyticsData.collectProgress.FirstOrDefault(x => x.id == (int)ChipType.Lizard);
            if (lizardGoal != null)
            {
                analyticsData.collectProgress.Remove(lizardGoal);
                analyticsData.collectProgress.Insert(0, lizardGoal);
            }
        }

        // Depends on UpdateMovesCount having run before this point.
        analyticsData.movesLeftTotal = _cachedMovesCount;

        // Truncated to whole seconds: 95.8 s is reported as 95.
        analyticsData.durationSeconds = (int)(Time.time - _analyticsStartTime);
        analyticsData.boostUsage = _boostsUsage;
        analyticsData.refillCount = _refillCount;
        analyticsData.coinsSpent = _coinsSpent;
        analyticsData.goldValue = _goldValue;
        analyticsData.coinsEarned = coinsEarned;
        analyticsData.newDepositor = newDepositor;
        analyticsData.gross = gross;
        analyticsData.isDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();
        analyticsData.match3Type = _match3Type;
        analyticsData.completedType = levelCompletedType;

        // Uses Unity's object truth test, so a null or destroyed level asset gives 0.
        analyticsData.movesTotal = levelData ? levelData.steps : 0;
        // Overwrites the value set from _match3Type above. The type reported is the static value
        // at the time the level ends.
        analyticsData.match3Type = LevelLoadController.Match3Type;
        analyticsData.match3Key = LevelLoadController.PromoType;

        analyticsData.streakStep = _streakStep;

        analyticsData.abGroup = _abGroup;

        analyticsData.infinityLivesOnStart = _infinityLivesOnStart;
        analyticsData.isInfinityBoosterUsed = _isInfinityBoosterUsed;
        // Recovery time is added only for a failed or quit level, with infinity lives disabled and
        // at most one heart left.
        if (MonoSingleton<GameController>.Instance.IsInfinityLivesDisabled() && levelCompletedType != LevelCompletedType.Completed && MonoSingleton<GameController>.Instance.GetHearts() <= 1)
        {
            analyticsData.noHeartsRecoveryTimeLeft = MonoSingleton<GameController>.Instance.GetHeartRecoveryTimeLeft();
        }

        return analyticsData;
    }

    /// <summary>
    /// Returns the id of the tournament of that type only if one exists and has not expired.
    /// Otherwise it returns null.
    /// </summary>
    private string GetTournamentIdByType(M3TournamentType type)
    {
        M3Tournament tournament = MonoSingleton<GameController>.Instance.M3Tournaments.GetTournamentByType(type);
        if (tournament != null && !tournament.IsExpired)
        {
            return tournament.Id;
        }

        return null;
    }
}
