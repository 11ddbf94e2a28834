/*
 * Serializes save items and blocks with GameDevWare Json and checks the exact text or the values
 * read back: key names, omitted defaults, ints packed from masked members, arrays from indexed
 * members and the type tag of interface values. The block tests drive spins, boosters, ad views
 * and tier states through their methods before and after a round trip. AdsHistory is moved past
 * its window with DateTimeUtils.Shift, reset to zero in finally. Two small classes cover the
 * SimpleJSON helpers that skip zero, false and empty fields, and the environment prefix added to
 * save keys.
 */
using System;
using System.Linq;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;
using TriggerOffers;
using VD2020;
using Xunit;

public class SavesTests
{
    [Fact]
    public void SaveItemRoundTripsUnderItsKeysLeavingDefaultsOutAndEnumsAsInt()
    {
        var quest = new QuestSaveItem { Id = "q1", Status = Quest.State.Complete, EndTime = 500 };

        string json = Json.SerializeToString(quest);
        var back = Json.Deserialize<QuestSaveItem>(json);

        // Keys are lowercase, the enum is written as its int, and the zero DurationTotal is left
        // out yet reads back as 0.
        Assert.Equal("{\"id\":\"q1\",\"status\":1,\"endtime\":500}", json);
        Assert.Equal(("q1", Quest.State.Complete, 500, 0), (back.Id, back.Status, back.EndTime, back.DurationTotal));
        Assert.Equal("{\"a\":0}", Json.SerializeToString(new GameResource(CrossCurrency.Coins)));
    }

    [Fact]
    public void MaskedMembersPackIntoOneIntAndIndexedMembersIntoAnArray()
    {
        var quest = new QuestSaveItem2 { SaveId = 5, Status = Quest.State.Complete };
        var location = new LocationSaveItem2 { SaveId = 3, CurrentSkin = 1, BoughtSkins = 6 };

        // QuestSaveItem2 becomes one number and LocationSaveItem2 an array in member order; 81 and
        // 82 share SaveId 5 and differ only by the status, 1 and 2.
        Assert.Equal("81", Json.SerializeToString(quest));
        Assert.Equal("[3,1,6]", Json.SerializeToString(location));
        QuestSaveItem2 questBack = Json.Deserialize<QuestSaveItem2>("82");
        LocationSaveItem2 locationBack = Json.Deserialize<LocationSaveItem2>("[3,1,6]");
        Assert.Equal((5, (Quest.State)2), (questBack.SaveId, questBack.Status));
        Assert.Equal((3, 1, 6), (locationBack.SaveId, locationBack.CurrentSkin, locationBack.BoughtSkins));
    }

    [Fact]
    public void PseudonymSerializerReadsByAliasOrTypeNameAndRefusesOtherShapes()
    {
        // _t may hold a short alias or an assembly-qualified type name.
        var byAlias = (CoinsReward)Json.Deserialize<IReward>("{\"_t\":\"coinsReward\",\"amount\":7}");
        var byName = (OfferDiscount)Json.Deserialize<IPercentDiscount>("{\"_t\":\"TriggerOffers.OfferDiscount, Game\",\"percent\":3}");

        Assert.Equal(7, byAlias.Amount);
        Assert.Equal(3, byName.PercentDiscount);
        // The tag must come first: placed after amount it makes the reader throw, and a tag naming
        // a type that is not an IReward throws InvalidOperationException.
        Assert.ThrowsAny<JsonSerializationException>(() => Json.Deserialize<IReward>("{\"amount\":7,\"_t\":\"coinsReward\"}"));
        Assert.Throws<InvalidOperationException>(() => Json.Deserialize<IReward>("{\"_t\":\"QuestSaveItem, Game\"}"));
    }

    [Fact]
    public void AdsHistoryCountsViewsInsideTheWindowAndDropsAnExpiredEntry()
    {
        var history = new AdsHistory();
        try
        {
            history.AddView(14);
            history.AddView(14);
            history.AddView(15);
            // Location 14 has two views in the window; the view at 15 is not counted.
            Assert.Equal(2, history.GetDayViews(14, 5));
            Assert.Equal(300, history.GetTimeLeft(14, 5));

            // The views survive a round trip.
            AdsHistory back = Json.Deserialize<AdsHistory>(Json.SerializeToString(history));
            Assert.Equal(2, back.GetDayViews(14, 5));

            // 301 s is just past the 300 s left, so the views at 14 no longer count and the entry
            // is gone from GetItems.
            DateTimeUtils.Shift = 301;
            Assert.Equal(0, history.GetDayViews(14, 5));
            Assert.DoesNotContain(history.GetItems(), i => i.Location == 14);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void RouletteUsesTournamentSpinsBeforePurchasedOnes()
    {
        var block = new RouletteBlock();
        block.AddFreeSpin("wheel", RewardSourceType.Purchase);
        block.AddFreeSpin("wheel", RewardSourceType.Tournament);
        block.AddFreeSpin("wheel", RewardSourceType.Default);

        Assert.Equal(3, block.GetFreeSpinsCount("wheel"));
        var used = new RewardSourceType[4];
        // Four UseSpin calls on three spins: the fourth fails and reports Default.
        bool[] results = Enumerable.Range(0, 4).Select(i => block.UseSpin("wheel", out used[i])).ToArray();

        Assert.Equal(new[] { true, true, true, false }, results);
        // Tournament spins are used first, even though one was added after the purchased one.
        Assert.Equal(new[] { RewardSourceType.Tournament, RewardSourceType.Purchase, RewardSourceType.Default, RewardSourceType.Default }, used);
        Assert.Equal(3, block.SpinsUsed("wheel"));
        Assert.False(block.IsFreeSpin("wheel"));
    }

    [Fact]
    public void ResourcesBlockKeepsBoostersAndReplacesInfinityEnds()
    {
        var block = new GameResourcesBlock();
        block.Fix();
        var hammer = (BoosterType)2;
        block.AddBooster(hammer, 2);

        Assert.True(block.UseBooster(hammer));
        Assert.True(block.UseBooster(hammer));
        // Two uses empty the booster; a third fails and the booster is no longer listed.
        Assert.False(block.UseBooster(hammer));
        Assert.False(block.ContainsBooster(hammer));

        block.SetInfinityBooster(hammer, 600);
        // A second SetInfinityBooster replaces the end instead of adding to it: 600 and then 100
        // leaves about 100 s.
        block.SetInfinityBooster(hammer, 100);
        Assert.InRange(block.GetTimeInfinityBooster(hammer), 99, 100);
        GameResourcesBlock back = Json.Deserialize<GameResourcesBlock>(Json.SerializeToString(block));
        // Fix is called again after reading, and the time left holds.
        back.Fix();
        Assert.InRange(back.GetTimeInfinityBooster(hammer), 99, 100);
    }

    [Fact]
    public void VDSaveItemKeepsTierStatesAndOnlyAddsFlags()
    {
        var item = new VDSaveItem();
        item.AddDefaultRewardItem(1, UIVDElementState.Closed);
        // Writing tier 1 twice keeps the last state, Opened.
        item.AddDefaultRewardItem(1, UIVDElementState.Opened);
        item.AddFUEFlags(VDFUEFlags.VD2020_FueLevel);
        // Adding the same flag twice leaves FUE at 1, so flags are combined and not summed.
        item.AddFUEFlags(VDFUEFlags.VD2020_FueLevel);

        VDSaveItem back = Json.Deserialize<VDSaveItem>(Json.SerializeToString(item));

        Assert.Equal(UIVDElementState.Opened, back.GetDefaultElementStatusByIndex(1));
        Assert.False(back.IsEliteRewardsHasKey(1));
        Assert.Equal(UIVDElementState.Closed, back.GetEliteElementStatusByIndex(1)); // a tier never written
        Assert.Equal(1, back.FUE);
        Assert.ThrowsAny<JsonSerializationException>(() => Json.Deserialize<VDSaveItem>("{\"_c\":9}"));
    }

    [Fact]
    public void MissingHistoriesReadAsEmptyAndSkinListsLoseNullEntries()
    {
        // The literal undefined reads as empty histories but as null for a single skin item.
        Assert.NotNull(Json.Deserialize<InvitationHistory>("undefined"));
        Assert.NotNull(Json.Deserialize<SessionsHistory>("undefined"));
        Assert.Null(Json.Deserialize<LocationSkinSaveItem>("undefined"));
        var item = Json.Deserialize<LocationSaveItem>("{\"name\":\"house\",\"state\":1,\"Skins\":[null,{\"skin\":\"red\"}]}");
        Assert.Equal(Building.State.Customizeable, item.State);
        // The null entry in Skins is dropped, leaving one.
        Assert.Single(item.Skins);
    }
}

public class JsonExtensionsTests
{
    [Fact]
    public void FieldsAtZeroFalseOrEmptyAreLeftOutAndEscapedTextStaysJson()
    {
        // AddFieldEscaped writes even a null value, while the other helpers skip 0, 0f, false and
        // the empty string; the quotes in name survive a parse.
        var json = new SimpleJSON.JSONObject();
        json.AddFieldEscaped("name", "say \"hi\"");
        json.AddFieldEscaped("none", null);
        json.AddFieldIfNotZero("zero", 0);
        json.AddFieldIfNotZero("level", 12);
        json.AddFieldIfNotZero("ratio", 0f);
        json.AddFieldIfTrue("off", false);
        json.AddFieldIfTrue("on", true);
        json.AddFieldIfNotNullAndNotEmpty("empty", "");

        var parsed = Newtonsoft.Json.Linq.JObject.Parse(json.ToString());

        Assert.Equal(new[] { "name", "none", "level", "on" }, parsed.Properties().Select(p => p.Name));
        Assert.Equal("say \"hi\"", (string)parsed["name"]);
    }
}

public class ConstantsTests
{
    [Fact]
    public void SaveKeysTakeThePrefixOfTheShippedEnvironment()
    {
        GeneralSettings settings = ResourceManager.GetGeneralSettings();
        // Development gives no prefix, staging adds s_ and production p_; the environment is set
        // back to Development in finally.
        Assert.Equal("game_id", Constants.GetKeyGameId());
        try
        {
            settings.environment = GeneralSettings.Environment.Staging;
            Assert.Equal("s_game_token", Constants.GetKeyGameToken());
            settings.environment = GeneralSettings.Environment.Production;
            Assert.Equal("p_fake_device_id", Constants.GetKeyGameFakeDeviceId());
        }
        finally
        {
            settings.environment = GeneralSettings.Environment.Development;
        }
    }
}
