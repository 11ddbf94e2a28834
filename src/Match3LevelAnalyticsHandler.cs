/*
 * ScriptableObject asset that receives match-3 level, purchase and booster events and passes the
 * level events to a Match3LevelAnalyticsCollector. OnLevelLogicInit creates a new collector for
 * each level and must run before any other forwarding call. Purchases and booster buys build up on
 * the asset itself. At each end event (success, fail or quit) UpdateCollectorVariables copies them
 * into the collector and resets them, so each level reports only what happened since the previous
 * end event.
 */
using Assets.Scripts.Core;
using Match3Engine;
using Match3Engine.FUE;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Match3LevelAnalyticsHandler", menuName = "Scriptable Objects/Analytics/Match3LevelAnalyticsHandler")]
public class Match3LevelAnalyticsHandler : ScriptableObject,
    IMatch3LevelAnalyticsHandler,
    IIapEventHandler,
    IBoostersEventHandler
{
    [SerializeField]
    private List<string> _bankTargetSourceIds;

    private Match3LevelAnalyticsCollector _analyticsCollector;
    private bool _newDepositBeforeLevel;
    private float _grossBeforeLevel;
    private int _boostersCoinsSpent;

    public void OnLevelLogicInit(LevelLogic levelLogic)
    {
        _analyticsCollector = new Match3LevelAnalyticsCollector(levelLogic);
    }

    public void OnTutorStepSeen(FUEMechanic mechanic, int index)
    {
        _analyticsCollector.OnTutorStepSeen(mechanic, index);
    }

    public void OnTutorStepDone(FUEMechanic mechanic, int index)
    {
        _analyticsCollector.OnTutorStepDone(mechanic, index);
    }

    public void OnUseBooster(BoosterType type)
    {
        _analyticsCollector.OnUseBooster(type);
    }

    public void OnLizardReturn(int price)
    {
        _analyticsCollector.OnLizardReturn(price);
    }

    public void OnTurnsRefill(GameSettings.DealForFail deal)
    {
        _analyticsCollector.OnTurnsRefill(deal);
    }

    public void SetStreakStep(int streakStep)
    {
        _analyticsCollector.SetStreakStep(streakStep);
    }

    public void OnLevelStart()
    {
        _analyticsCollector.OnLevelStart();
    }

    public void OnLevelFinish()
    {
        _analyticsCollector.UpdateMovesCount();
    }

    /// <summary>
    /// Does not refresh the move count. It relies on OnLevelFinish having cached it before.
    /// </summary>
    public void OnLevelSuccess(LevelFinishData lfd)
    {
        _analyticsCollector.coinsEarned = lfd.coins;
        _analyticsCollector.keysEarned = lfd.addKeys;

        UpdateCollectorVariables();
        _analyticsCollector.TrackLevelCompleted();
    }

    public void OnLevelFail()
    {
        _analyticsCollector.UpdateMovesCount();

        UpdateCollectorVariables();
        _analyticsCollector.TrackLevelFailed(LevelCompletedType.Failed);
    }

    public void OnLevelQuit()
    {
        _analyticsCollector.UpdateMovesCount();

        UpdateCollectorVariables();
        _analyticsCollector.TrackLevelFailed(LevelCompletedType.QuitToMenu);
    }

    public void OnUseInfinityBooster(BoosterType type)
    {
        _analyticsCollector.OnUseInfinityBooster(type);
    }

    public void OnNewPurchaseProcessed(IIapProduct product, SourceParameters sourceParams, int depositsCount, float totalMoneySpent)
    {
        // Purchases of $4.99 and $9.99 from counted sources give a gross of 14.98. The
        // new-depositor flag stays set once any counted purchase was the first deposit.
        if (sourceParams.shouldAddToLevelGross || _bankTargetSourceIds.Contains(sourceParams.sourceId))
        {
            _newDepositBeforeLevel |= depositsCount == 1;
            _grossBeforeLevel += product.PriceUsd;
        }
    }

    public void OnBuyBooster(int coinsSpent)
    {
        _boostersCoinsSpent += coinsSpent;
    }

    private void UpdateCollectorVariables()
    {
        _analyticsCollector.newDepositor = _newDepositBeforeLevel;
        _analyticsCollector.gross = _grossBeforeLevel;
        // Added on top of the collector's own coin total, then reset below so the next level
        // starts again from zero.
        _analyticsCollector.AddCoinsSpent(_boostersCoinsSpent);

        _newDepositBeforeLevel = false;
        _grossBeforeLevel = 0f;
        _boostersCoinsSpent = 0;
    }
}
