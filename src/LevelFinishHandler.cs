using System.Collections;
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;

/// <summary>
/// The level's own finish, run after every other handler: it marks the level started in the
/// save, and on finish waits for an idle board, saves the progress (a win moves the main mode's
/// level in ProgressData and another mode's in Match3Block to the next level, except PvP, which
/// has no level line, and the endless mode, whose tournament marks its level completed; a win
/// grants its keys and coins; a lost main level adds to the losing streak) and reports the end.
/// </summary>
public class LevelFinishHandler : IMatch3TaskLogicHandler
{
    private CollectLevelLogic _logic;

    public int Priority
    {
        get { return int.MinValue; }
    }

    private static Match3Block Block
    {
        get { return StorageController.Instance.SavesData.Match3Block; }
    }

    public void Init(CollectLevelLogic logic)
    {
        _logic = logic;
    }

    public void StartLevel()
    {
        Block.SetMatch3LevelStarted(true);
    }

    public IEnumerator FinishLevel()
    {
        yield return new WaitUntil(() => SessionAssistant.Instance.CanIFinish());
    }

    public void OnLevelWasFinished(LevelFinishData levelFinishData)
    {
        Match3Type type = LevelLoadController.Match3Type;
        Block.SetMatch3LevelStarted(false);
        if (levelFinishData.win && type == Match3Type.Default)
        {
            StorageController.Instance.Progress.Match3Level = _logic.CurrLevelId + 1;
        }
        else if (levelFinishData.win && type != Match3Type.PVP && type != Match3Type.Infinity)
        {
            Block.SaveMatch3Data(type, LevelLoadController.PromoType, _logic.CurrLevelId + 1);
        }
        if (type == Match3Type.Default)
        {
            Block.DefaultLevelLosingStreak = levelFinishData.win ? 0 : Block.DefaultLevelLosingStreak + 1;
        }
        if (levelFinishData.win)
        {
            StorageController.Instance.Progress.Stars += levelFinishData.addKeys;
            GameManager.Managers.CurrencyGetter.FindForCoins().AddCoins(levelFinishData.coins, false, true);
        }
        LevelLoadController.Instance.OnLevelEnd(levelFinishData.win);
        LevelLoadController.Instance.OnFUELevelCompeted(levelFinishData.win);
    }
}
