using System;
using System.Collections;
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

/// <summary>
/// A level won by collecting its goals within the moves allowed. Once the board is idle, the
/// mechanics' mini logics run for the last move; then completed goals (mini logics included) win
/// and running out of moves loses; the finish runs through the task handlers and ends the session.
/// </summary>
public class CollectLevelLogic : LevelLogic
{
    private bool _finished;
    private int _processedMoves;

    public CollectingProgressData[] Collecting { get; private set; } = new CollectingProgressData[0];

    /// <summary>
    /// The goals are met and every mechanic's mini logic is complete.
    /// </summary>
    public bool IsComplete
    {
        get { return Array.TrueForAll(Collecting, c => c.collected >= c.need) && MiniLogicAssistant.Instance.IsAllMiniLogicsComplete(); }
    }

    /// <summary>
    /// Set by the level's first move (a swap, or a mechanic clearing a slot for the player).
    /// </summary>
    public bool IsFirstMoveMaked { get; private set; }

    public void ProcessFirstMove()
    {
        IsFirstMoveMaked = true;
    }

    /// <summary>
    /// True while an unfinished goal still needs tiles of this id (chips of this colour).
    /// </summary>
    public bool IsTileNeedForCompleteTarget(int id)
    {
        return Array.Exists(Collecting, c => c.id == id && c.collected < c.need);
    }

    /// <summary>
    /// Moves, goals and the mechanics' mini logics come from the level data; input opens for the
    /// new level.
    /// </summary>
    public void Initialize(int levelNum, LevelDataSO ld)
    {
        CurrLevelId = levelNum;
        MovesCount = _processedMoves = ld != null ? ld.steps : 0;
        Collecting = GameManager.Match3Module.TasksManager.GetTargetsList(ld != null ? ld.fieldData : null).ToArray();
        MiniLogicAssistant.Instance.Initialize(ld != null ? ld.fieldData : null);
        _finished = false;
        ControlAssistant.Instance.UnlockInput();
        StartCoroutine(StartFieldProcesses());
        EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLevelLogicInit(this));
    }

    /// <summary>
    /// Once the new board has settled, the task handlers add what they place on it, one after another.
    /// </summary>
    private IEnumerator StartFieldProcesses()
    {
        SessionAssistant session = SessionAssistant.Instance;
        // The session starts its handlers after this logic; the board is looked at from the next frame.
        yield return null;
        yield return new WaitUntil(() => session.CanIWait() && !session.shuffling);
        List<IEnumerator> routines = new List<IEnumerator>();
        EventManager.Instance.Call<IMatch3TaskLogicHandler>(x => routines.Add(x.OnStartFieldProcessesFinished()));
        foreach (IEnumerator routine in routines)
        {
            yield return routine;
        }
    }

    public void DeInitialize()
    {
        _finished = true;
        StopAllCoroutines();
        if (MiniLogicAssistant.HasInstance)
        {
            MiniLogicAssistant.Instance.DeInitialize();
        }
    }

    /// <summary>
    /// Where a cheat may put a bomb: on a plain berry free to act, on a slot that is not locked,
    /// neither barred from replacement.
    /// </summary>
    public bool RandomSlotForBombCondition(Slot slot)
    {
        Berry berry = slot.GetChild<Chip>() as Berry;
        return berry != null && berry.CanInteract() && !berry.LockReplace && !slot.locked && !slot.LockReplace;
    }

    /// <summary>
    /// A rainbow goes where a bomb may.
    /// </summary>
    public bool RandomSlotForRainbowCondition(Slot slot)
    {
        return RandomSlotForBombCondition(slot);
    }

    /// <summary>
    /// Counts the item towards the first unfinished goal of its id, and tells the mini logics.
    /// </summary>
    public void Collect(CollectItemData item)
    {
        MiniLogicAssistant.Instance.OnCollectElement(item);
        CollectingProgressData goal = Array.Find(Collecting, c => c.id == item.id && c.collected < c.need);
        if (goal != null)
        {
            goal.collected++;
            goal.collectedNow++;
        }
    }

    /// <summary>
    /// The player leaves the level unfinished: the task handlers finish as in a played-out level,
    /// the analytics hear of the quit, the level counts as lost and the game returns to the garden.
    /// </summary>
    public void Quit()
    {
        if (_finished)
        {
            return;
        }
        _finished = true;
        SessionAssistant.Instance.FinishLevel();
        StartCoroutine(QuitRoutine());
    }

    private IEnumerator QuitRoutine()
    {
        yield return FinishTaskLogics();
        EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLevelQuit());
        GameManager.Match3Module.CurrentMatch3Getter.LoseMatch3Level("Quit to menu");
        SessionAssistant.Instance.EndSession();
        MonoSingleton<GameController>.Instance.TryReturnFromMatch3();
    }

    private void Update()
    {
        SessionAssistant session = SessionAssistant.Instance;
        if (_finished || !session.isPlaying || session.shuffling || !session.CanIFinish())
        {
            return;
        }
        // Once after each move, on the settled board.
        if (_processedMoves != MovesCount)
        {
            _processedMoves = MovesCount;
            MiniLogicAssistant.Instance.ProcessMiniLogic();
            return;
        }
        if (!IsComplete && MovesCount > 0)
        {
            return;
        }
        bool win = IsComplete;
        session.FinishLevel();
        StartCoroutine(FinishLevelRoutine(win));
    }

    private static IEnumerator FinishTaskLogics()
    {
        List<IEnumerator> routines = new List<IEnumerator>();
        EventManager.Instance.Call<IMatch3TaskLogicHandler>(x => routines.Add(x.FinishLevel()));
        foreach (IEnumerator routine in routines)
        {
            yield return routine;
        }
    }

    /// <summary>
    /// Lets every task handler finish, reports the result (a win gives the keys and coins of the
    /// module settings) to the analytics and the handlers, then ends the session and returns to
    /// the garden.
    /// </summary>
    public IEnumerator FinishLevelRoutine(bool win)
    {
        _finished = true;
        yield return FinishTaskLogics();
        Match3ModuleSettings settings = GameManager.Match3Module.GetModuleSettings<Match3ModuleSettings>();
        LevelFinishData data = new LevelFinishData {win = win, addKeys = win ? settings.completeLevelKeys : 0, coins = win ? settings.completeLevelCoins : 0};
        EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLevelFinish());
        if (win)
        {
            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLevelSuccess(data));
        }
        else
        {
            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>(x => x.OnLevelFail());
        }
        EventManager.Instance.Call<IMatch3TaskLogicHandler>(x => x.OnLevelWasFinished(data));
        SessionAssistant.Instance.EndSession();
        MonoSingleton<GameController>.Instance.TryReturnFromMatch3();
    }
}
