using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using DevToDev;
using GameDevWare.Serialization;
using Match3Engine;
using SpecialEvents.Analytics;
using TriggerOffers;
using UnityEngine;
using VD2020;
using Xunit;

public class ValentineEventTests : IDisposable
{
    public void Dispose()
    {
        DateTimeUtils.Shift = 0;
    }

    private static VDEventItem Vd => (VDEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("vd2020");
    private static Match3Field Field => GameManager.Match3Module.FieldManager.Match3Field;
    private static VDSaveItem Saved => Json.Deserialize<VDSaveItem>(StorageController.Instance.SavesData.SpecialEvents.Data["vd2020"]);

    /// <summary>The game at a Unix time of Feb 2020 (the shipped Valentine's event runs 10-18 Feb, its x2 event 10-15 Feb).</summary>
    private static void StartAt(int time)
    {
        TestGame.Start();
        DateTimeUtils.Shift = time - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        EngineLoop.Frame();
    }

    /// <summary>The event's icon on the game screen opens its popup, the first time with the tutorial over its start button.</summary>
    private static VDFUEStartGame OpenFromIcon()
    {
        UIMainController.Instance.MainUIDialog.icons.GetComponentInChildren<UISpecialEventIcon>().OnButtonClick();
        return ManagerLocator.Get<IDialogManager>().GetDialogByName<GameFUEDialog>("VDFUEDialog").GetComponent<VDFUEStartGame>();
    }

    /// <summary>A level entered as the program does (level 2's goal, 60 of colour 0, is out of reach).</summary>
    private static void Play(int level = 2, Match3Type type = Match3Type.Default)
    {
        Randomizing.RandomProvider.Current = new Randomizing.RandomProvider(2);
        UnityEngine.Random.InitState(2);
        TestGame.Play(level, type);
        Settle();
    }

    /// <summary>The moves run out: the level ends as the game ends it, back to the garden.</summary>
    private static void EndLevel()
    {
        SessionAssistant.logic.MovesCount = 0;
        Assert.True(EngineLoop.Until(() => GameController.Instance.IsLocationState, 600));
        LevelLoadController.Match3Type = Match3Type.Default;
    }

    private static void Settle()
    {
        EngineLoop.Frames(5);
        Assert.True(EngineLoop.Until(() => SessionAssistant.Instance.CanIWait() && !SessionAssistant.Instance.shuffling, 300));
    }

    /// <summary>Collects the chip in the birth slot n times, each time letting its generator drop a new one.</summary>
    private static void CollectTop(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Field.GetSlot(0, 4).GetChild<Chip>().OnMatch();
            Settle();
        }
    }

    [Fact]
    public void EventTilesSpawnUpToTheCapAndTheirPointsAreSavedWhenTheLevelEnds()
    {
        StartAt(1581850000); // 16 Feb: the x2 event is over
        VDFUEStartGame fue = OpenFromIcon();
        Assert.True(fue.GetComponent<GameFUEDialog>().IsOpened && Vd.IsFueCompleted());
        Assert.Equal("ValentineFUE", Analytics.Recorded.Last().Key);
        Assert.Equal(100, fue.startButton.rectangleRect.width);
        fue.StartGame();
        Assert.True(Vd.IsUserStartEvent() && !fue.GetComponent<GameFUEDialog>().IsOpened);
        Assert.Equal("ValentineStart", Analytics.Recorded.Last().Key);
        Assert.True(ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("Match3StartDialog").IsOpened);
        Play();
        var panel = ManagerLocator.Get<IDialogManager>().GetDialogByName<BasePointsInMatch3DialogPart>("VDLevelPointsDialog");
        Assert.True(panel.IsOpened);

        VDMatch3TaskLogic logic = Vd.GetPart<VDMatch3TaskLogic>();
        List<VDBerryWS> tiles = Field.GetItems<VDBerryWS>();
        Assert.InRange(tiles.Count, 2, 3); // placed at the start on colours the goal does not need
        Assert.All(tiles, t => Assert.NotEqual(0, t.Id));
        CollectTop(90);
        Assert.True(logic.Points > 0);
        EngineLoop.Frames(30); // the last collected tile's points fly into the panel
        Assert.Equal(logic.Points.ToString(), panel.pointsText.text);
        Assert.Equal(9, Field.GetItems<VDBerryWS>().Count + logic.Points); // the cap of 8 passed by one, then no more

        EndLevel();
        Assert.False(panel.IsOpened);
        Assert.Equal(logic.Points, Saved.goalCount);
        Assert.Equal(logic.Points, Vd.LastAddedScoresIncludeMod);
    }

    [Fact]
    public void WithTheEventNotStartedNoTileSpawns()
    {
        StartAt(1581850000);
        OpenFromIcon().GetComponent<GameFUEDialog>().OnScreenClick(); // the tutorial is tapped away
        Play();
        CollectTop(12);
        Assert.Empty(Field.GetItems<VDBerryWS>());
        EndLevel();
    }

    [Fact]
    public void WithNoMechanicsSourceTheLevelPlacesNoTileAndHidesNoBerry()
    {
        StartAt(1581850000);
        OpenFromIcon().StartGame();
        // Event data naming no mechanics asset; the next start loads the shipped data again.
        typeof(VDMatch3TaskLogic).GetField("_mechanicsSettings", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(Vd.GetPart<VDMatch3TaskLogic>(), new AssetBundleMechanicsSettings());
        Play();
        Assert.Empty(Field.GetItems<VDBerryWS>());
        Assert.All(Field.allSlots, s => Assert.NotNull(s.GetChild<Berry>())); // none hidden for a tile
        EndLevel();
    }

    [Fact]
    public void TheFueLevelGetsItsTilesWhereTheEventDataPutsThem()
    {
        StartAt(1581850000);
        OpenFromIcon().StartGame();
        Play(1, Match3Type.FUE);
        Assert.Equal(new[] { "1,1,1", "3,1,1" }, Field.GetItems<VDBerryWS>().Select(t => t.X + "," + t.Y + "," + t.Id).OrderBy(t => t));
        EndLevel();
    }

    [Fact]
    public void TheX2EventDoublesTheValentinePointsWhileItsModifierRuns()
    {
        StartAt(1581500000); // 12 Feb: both run
        var x2 = (VDModificatorEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("vd2020x2");
        Assert.False(x2.IsAvailable() || Vd.CurrentModificator.IsModificatorActive()); // not while the Valentine's event is not started
        Vd.OnUserStartEvent();
        EngineLoop.Frame();
        int end = Vd.CurrentModificator.EndTime;
        Assert.True(x2.IsAvailable() && Vd.CurrentModificator.IsModificatorActive());
        Assert.InRange(end - DateTimeUtils.GetCurrentTime(), 86399, 86400);
        Assert.Equal("ValentineX2Activation", Analytics.Recorded.Last().Key);
        Assert.Equal("weakdaysX2", Analytics.Recorded.Last().Value.Values["sourceId"]);
        Vd.AddCollectedPointsToSave(3);
        Assert.Equal((3, 6, 6), (Vd.LastAddedScores, Vd.LastAddedScoresIncludeMod, Saved.goalCount));

        TestGame.Boot(); // the modifier comes back from the save; the started x2 event does not start again
        EngineLoop.Frame();
        Assert.Equal(end, Vd.CurrentModificator.EndTime);
        DateTimeUtils.Shift += 86400;
        Vd.AddCollectedPointsToSave(3);
        Assert.Equal((3, 9), (Vd.LastAddedScoresIncludeMod, Saved.goalCount));

        StartAt(1581500000); // a duration of 0 starts the x2 event with no modifier, and it does not start again
        ModificatorDTO data = ((VDModificatorEventItem)GameController.Instance.SpecialEvents.GetSpecialItemById("vd2020x2")).Data;
        data.modDuration = 0;
        Vd.OnUserStartEvent();
        EngineLoop.Frame();
        data.modDuration = 60;
        EngineLoop.Frame();
        Assert.False(Vd.CurrentModificator.IsModificatorActive());
    }

    [Fact]
    public void ValentineAnalyticsGoOutWithTheirEventAndParameterNames()
    {
        TestGame.Start();
        int from = Analytics.Recorded.Count;
        EventManager.Instance.Call<IVDAnalytics>(x =>
        {
            x.OnVDStart();
            x.OnVDFUE();
            x.OnVDPrize("gold", "coins_100", "coins", 4);
            x.OnVDX2Activate(60, 4, "shop");
            x.OnVDElitePassShow(1);
            x.OnVDElitePassPurchase("4.99", "ok");
        });
        string common = "level_id=1,is_client_depositor=0,bundle_ver=1";
        Assert.Equal(new[]
        {
            "ValentineStart " + common,
            "ValentineFUE " + common,
            "ValentinePrize prize=coins_100,prize_type=coins,tier=gold,level_id_event=4," + common,
            "ValentineX2Activation time_till_end=60,level_id_event=4,sourceId=shop," + common,
            "ValentineBattlePassShowUp segments=,is_auto=1," + common,
            "ValentineBattlePassPurchase segments=,price=4.99,result=ok,level_id=1,bundle_ver=1"
        }, Analytics.Recorded.Skip(from).Select(e => e.Key + " " + string.Join(",", e.Value.Values.Select(p => p.Key + "=" + p.Value))));
    }
}
