/*
 * Drives the garden's scenarios and a few game components through a headless test game, one xUnit
 * fact per behaviour. Most facts start a fresh game with TestGame.Start, and one clears it with
 * TestGame.Clear instead. The facts change save data or building options directly, run a scenario
 * by name and advance EngineLoop frames before asserting on shop lots, buildings and scene
 * objects. Play wraps the usual sequence: start a cutscene, optionally skip it, step one frame.
 * DateTimeUtils.Shift, Billing.Paid and Console.Out are static and shared by every test, so the
 * facts that change them restore them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Currency;
using Assets.Scripts.Cutscene;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GardenScenarioTests
{
    /// <summary>
    /// A byte-backed flag enum used only to show that FueUtils.CheckFUEFlags rejects it with an
    /// InvalidCastException.
    /// </summary>
    private enum ByteFlags : byte
    {
        A = 1
    }

    /// <summary>Plays a shipped scenario (skipped when asked) and reports whether it has ended after a frame.</summary>
    private static bool Play(string cutscene, bool skip = false)
    {
        ActionManager.Instance.TryPlayCutscene(cutscene, null);
        if (skip)
            ActionManager.Instance.PassAllStagesImmediately();
        EngineLoop.Frame();
        // True means ActionManager is no longer running after that single frame.
        return !ActionManager.Instance.IsRunning;
    }

    [Fact]
    public void FixPetUnlocksThePetLotOnlyWhenThePetIsOwnedAndPassesEitherWay()
    {
        ShopElement lot = TestGame.Start().MagicBox.GetShopElementById("PetDog");
        // The scenario ends even when the pet is not owned, but then the lot stays locked.
        Assert.True(Play("FixPetDog"));
        Assert.True(lot.Locked);

        // Adding a character named Dog to the saved list is what makes the pet count as owned, so
        // the next run unlocks the lot and applies its skin.
        StorageController.Instance.SavesData.CB.CharactersData.Add(new CharacterSaveItem { Name = "Dog" });
        Assert.True(Play("FixPetDog"));
        Assert.False(lot.Locked);
        Assert.True(lot.skinApplied);
    }

    [Fact]
    public void ChangeShopItemOpensTheNewLotWhenSkippedAndOnlyIfTheSkinWasBought()
    {
        GameController game = TestGame.Start();
        ShopElement bench = game.MagicBox.GetShopElementBySaveId(2);
        BuildingSkinOption stone = game.Locations.GetBuildingByName("Fountain").SkinOptions["FountainStone"];
        // With the stone skin unbought, even a skipped run leaves the bench lot (save id 2)
        // locked.
        stone.Purchased = false;
        Assert.True(Play("OpenBenchIfFountainStone", true));
        Assert.True(bench.Locked);

        stone.Purchased = true;
        // Once the skin is bought the scenario does not end within one frame, and the lot stays
        // locked until the stages are passed.
        Assert.False(Play("OpenBenchIfFountainStone"));
        Assert.True(bench.Locked);
        ActionManager.Instance.PassAllStagesImmediately();
        Assert.False(bench.Locked);
        // The unlock is also written to the collection save entry with the same save id.
        Assert.False(StorageController.Instance.SavesData.CollectionBlock.CollectionItemSave.Single(x => x.SaveId == 2).Locked);
    }

    [Fact]
    public void DisableCustomizationRemovesAndHidesTheUnboughtSkinShowsABoughtOneAndTheNextScenarioRuns()
    {
        GameController game = TestGame.Start();
        Building fountain = game.Locations.GetBuildingByName("Fountain");
        List<GameObject> skins = fountain.Object.buildingSkins;
        // The fountain is moved to its gold skin and that option is then marked unbought, giving
        // the disable scenario a visible, unbought skin; skins[1] is the object shown for it.
        game.Locations.ProgressBuilding("Fountain", "FountainGold");
        fountain.SkinOptions["FountainGold"].Purchased = false;
        Assert.True(skins[1].activeSelf);
        EngineLoop.Frame(); // the arrival quest's scenario ends

        game.LoadCustomActions("DisableFountainGold");
        EngineLoop.Frame();
        Assert.False(ActionManager.Instance.IsRunning);
        // The gold option is removed, the building returns to Customizeable with the stone skin,
        // and the shown object switches from skins[1] to skins[0].
        Assert.False(fountain.SkinOptions.ContainsKey("FountainGold"));
        Assert.Equal(Building.State.Customizeable, fountain.CurrentState);
        Assert.Equal("FountainStone", fountain.CurrentSkin);
        Assert.True(skins[0].activeSelf);
        Assert.False(skins[1].activeSelf);

        // A second scenario loaded after the disable still runs and unlocks the pet lot, so the
        // disable did not leave the action manager busy.
        ShopElement lot = game.MagicBox.GetShopElementById("PetDog");
        StorageController.Instance.SavesData.CB.CharactersData.Add(new CharacterSaveItem { Name = "Dog" });
        game.LoadCustomActions("FixPetDog");
        EngineLoop.Frame();
        Assert.False(lot.Locked);
    }

    [Fact]
    public void TransferBuildingStateCopiesABoughtSkinToTheNewBuildingAndSkipsMissingOnes()
    {
        GameController game = TestGame.Start();
        BuildingSkinOption wood = game.Locations.GetBuildingByName("Gazebo").SkinOptions["GazeboWood"];
        BuildingSkinOption gold = game.Locations.GetBuildingByName("Fountain").SkinOptions["FountainGold"];
        // The gold fountain skin is marked purchased only when the gazebo's wood skin is; with an
        // unbought source the scenario still ends and changes nothing.
        wood.Purchased = false;
        Assert.True(Play("TransferGazeboToFountain"));
        Assert.False(gold.Purchased);

        wood.Purchased = true;
        Assert.True(Play("TransferGazeboToFountain"));
        Assert.True(gold.Purchased);
    }

    [Fact]
    public void CurrencySettingsGiveACurrencysSpriteAndEffect()
    {
        TestGame.Clear();
        var settings = ScriptableObject.CreateInstance<CurrencySettings>();
        GameObject coinEffect = new GameObject("CoinEffect"), starEffect = new GameObject("StarEffect");
        settings.availableCurrency.Add(new CurrencySettings.CurrencySettingsItem { type = SoftCurrencyType.Coins, sprite = new AssetBundleSprite { bundleName = "ui", assetName = "coin" }, effect = coinEffect });
        settings.additionalCurrency.Add(new CurrencySettings.CurrencySettingsItem { type = SoftCurrencyType.CrossCurrency, sprite = new AssetBundleSprite { bundleName = "ui", assetName = "star" }, effect = starEffect });

        // HasItem finds Coins in availableCurrency but not CrossCurrency, which is only in
        // additionalCurrency.
        Assert.True(settings.HasItem(SoftCurrencyType.Coins));
        Assert.False(settings.HasItem(SoftCurrencyType.CrossCurrency));
        // Find takes the type's name: "Coins" matches, while "coins" gives back an item with no
        // sprite.
        Assert.Equal(SoftCurrencyType.Coins, settings.Find("Coins").type);
        Assert.Null(settings.Find("coins").sprite);
        // The sprite is named after the assetName of the entry's AssetBundleSprite.
        Assert.Equal("star", settings.FindSprite(SoftCurrencyType.CrossCurrency).name);
        Assert.Throws<NullReferenceException>(() => settings.FindSprite(SoftCurrencyType.Coins));
        // FindEffect returns the very GameObject stored on the entry, from either list.
        Assert.Same(coinEffect, settings.FindEffect(SoftCurrencyType.Coins));
        Assert.Same(starEffect, settings.FindEffect(SoftCurrencyType.CrossCurrency));
    }

    [Fact]
    public void DailyBonusCardShowsItsDayTheTimerOnTodaysCardAndGrowsItsCheckMarkOnClick()
    {
        GameController game = TestGame.Start();
        try
        {
            int now = DateTimeUtils.GetCurrentTime();
            // 86400 is the number of seconds in a day; the shift puts the clock 3725 seconds (1h
            // 2m 5s) before the next multiple of 86400, e.g. now = 100000 gives 172800 - 3725 -
            // 100000 = 69075, and today's timer reads "1h 2m".
            DateTimeUtils.Shift = (now / 86400 + 1) * 86400 - 3725 - now;
            StorageController.Instance.SavesData.DailyBonusBlock.LastDateUpdated = DateTimeUtils.GetCurrentTime();
            DailyBonusPreset today = UnityEngine.Object.Instantiate(Resources.Load<DailyBonusPreset>("DailyBonusPreset"));
            DailyBonusPreset tomorrow = UnityEngine.Object.Instantiate(today);
            // The check mark's tween is set up as a scale to Vector3.one with id "start", so its
            // growth after the click can be read from its scale.
            DOTweenAnimation mark = today.GetComponentInChildren<DOTweenAnimation>(true);
            mark.id = "start";
            mark.animationType = DOTweenAnimationType.Scale;
            mark.endValueV3 = Vector3.one;
            // Today's card shows the day after CurrentDay; tomorrow's card, initialised with true,
            // hides its UIUpdater and disables its button.
            int day = game.DailyBonus.CurrentDay + 1;
            today.Init(day, false);
            tomorrow.Init(day + 1, true);

            Assert.Equal(day.ToString(), today.dayText.text);
            Assert.Equal("1h 2m", today.transform.Find("_timerText").GetComponent<TMP_Text>().text);
            Assert.False(tomorrow.GetComponentInChildren<UIUpdater>(true).gameObject.activeSelf);
            Assert.False(mark.gameObject.activeSelf);
            Assert.False(tomorrow.button.interactable);

            // The click disables the button and sets the mark's scale to zero at once; 31 frames
            // later the tween has grown it to Vector3.one.
            today.button.onClick.Invoke();
            Assert.False(today.button.interactable);
            Assert.Equal(Vector3.zero, mark.transform.localScale);
            EngineLoop.Frames(31);
            Assert.Equal(Vector3.one, mark.transform.localScale);
        }
        finally
        {
            // The offset is static, so it is reset even when an assertion fails.
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void TestSubscriptionButtonBuysThroughTheStoreAndPrintsTheResult()
    {
        GameController game = TestGame.Start();
        new GameObject("Debug").AddComponent<TestSubscription>();
        // A frame after adding the component lets its GUI button exist before the first click.
        EngineLoop.Frame();
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Each call clicks, steps a frame, returns what was printed to the redirected console
        // meanwhile, then empties the buffer so the next call returns only its own output.
        Func<string> click = () =>
        {
            EngineLoop.ClickGUI("Test Subscription");
            EngineLoop.Frame();
            string text = log.ToString();
            log.GetStringBuilder().Clear();
            return text;
        };
        Console.SetOut(log);
        try
        {
            // With no special event holding a subscription part, the button reports that the
            // product was not found.
            Assert.Contains("Product not found! ", click());

            var subscription = ScriptableObject.CreateInstance<SubscriptionPart>();
            subscription.idProductCurrent = "subscription_month";
            var specialEvent = new SpecialEventItem();
            specialEvent.Parts.Add(subscription);
            ((List<SpecialEventItem>)typeof(SpecialEventsController).GetField("_events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.SpecialEvents)).Add(specialEvent);
            string unpaid = click();
            Assert.Contains("Subscribe subscription_month", unpaid);
            Assert.Contains("Result FAILED", unpaid);
            Assert.Contains("subscribed: False", unpaid);

            // Billing.Paid makes the store purchase succeed; it is reset in finally along with the
            // console.
            Billing.Paid = true;
            string paid = click();
            Assert.Contains("Result SUCCESS", paid);
            Assert.Contains("subscribed: True", paid);
        }
        finally
        {
            Console.SetOut(console);
            Billing.Paid = false;
        }
    }

    [Fact]
    public void FueUtilsChecksTheSavedShopFueFlags()
    {
        TestGame.Start();
        CollectionBlock block = StorageController.Instance.SavesData.CollectionBlock;
        block.AddFUEShopFlag(CollectionBlock.FUEsShopStep.FirstEnable);
        block.AddFUEShopFlag(CollectionBlock.FUEsShopStep.BuyElement);

        // Saved steps are FirstEnable and BuyElement: first saved and second not gives true, both
        // saved gives false, first missing gives false.
        Assert.True(FueUtils.CheckFUEFlags(block.FUEShopStep, CollectionBlock.FUEsShopStep.FirstEnable, CollectionBlock.FUEsShopStep.OpenTab));
        Assert.False(FueUtils.CheckFUEFlags(block.FUEShopStep, CollectionBlock.FUEsShopStep.FirstEnable, CollectionBlock.FUEsShopStep.BuyElement));
        Assert.False(FueUtils.CheckFUEFlags(block.FUEShopStep, CollectionBlock.FUEsShopStep.OpenTab, CollectionBlock.FUEsShopStep.None));
        // Plain ints are rejected with ArgumentException and the byte-backed enum with
        // InvalidCastException.
        Assert.Throws<ArgumentException>(() => FueUtils.CheckFUEFlags(5, 1, 2));
        Assert.Throws<InvalidCastException>(() => FueUtils.CheckFUEFlags(5, ByteFlags.A, ByteFlags.A));
    }

    [Fact]
    public void WeatherParticleIsCreatedOnceInFrontOfTheCameraAndAgainAfterItIsDestroyed()
    {
        Transform weather = TestGame.Start().GetMainCamera().gameObject.AddComponent<WeatherController>().transform;
        var snow = new WeatherParticleData { WeatherType = WeatherType.Snow, ParticlePrefab = Resources.Load<ParticleSystem>("SnowParticles").gameObject };
        snow.AddParticle();
        // The second AddParticle adds nothing: there is one child, placed 15 units ahead on local
        // z, and one entry in _particleSystems.
        snow.AddParticle();
        Assert.Equal(1, weather.childCount);
        Assert.Equal(new Vector3(0, 0, 15), weather.GetChild(0).localPosition);
        Assert.Single(snow._particleSystems);

        snow.Destroy();
        // A frame passes after Destroy before the child count is read; once it is zero,
        // AddParticle creates the particle again.
        EngineLoop.Frame();
        Assert.Equal(0, weather.childCount);
        snow.AddParticle();
        Assert.Equal(1, weather.childCount);
    }
}
