/*
 * Defines the persisted player save: a root SavesData object whose blocks are stored under short,
 * optional JSON keys by ExtendedSaveItemSerializer, plus several small block classes. Blocks
 * missing from a loaded save stay null. Fix must therefore run after loading to create them,
 * because the helper methods dereference blocks without checks. The main and island variants of
 * the character, location and quest blocks are chosen at call time from the current scene name.
 * Update refreshes those blocks, the timestamps and the version numbers.
 */
using System;
using System.Collections.Generic;
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<SavesData>))]
public class SavesData
{
	[ExtendedDataMember("Version", DataMemberSerializationOptions.Optional)]
	public int Version;

	[ExtendedDataMember("VersionX", DataMemberSerializationOptions.Optional)]
	public int VersionX;

	[ExtendedDataMember("Progress", DataMemberSerializationOptions.Optional)]
	public ProgressData Progress;

	[ExtendedDataMember("SB", DataMemberSerializationOptions.Optional)]
	public StringsBlock SB;

	[ExtendedDataMember("CB", DataMemberSerializationOptions.Optional)]
	public CharactersBlock CB;

	[ExtendedDataMember("ICB", DataMemberSerializationOptions.Optional)]
	public CharactersBlock ICB;

	[ExtendedDataMember("LB", DataMemberSerializationOptions.Optional)]
	public LocationBlock LB;

	[ExtendedDataMember("ILB", DataMemberSerializationOptions.Optional)]
	public LocationBlock ILB;

	[ExtendedDataMember("QB", DataMemberSerializationOptions.Optional)]
	public QuestBlock QB;

	[ExtendedDataMember("IQB", DataMemberSerializationOptions.Optional)]
	public QuestBlock IQB;

	[ExtendedDataMember("JB", DataMemberSerializationOptions.Optional)]
	public JournalBlock JB;

	/// <summary>
	/// Stored under the key "COLB" but held in MBB, which the CollectionBlock property and
	/// FixMagicBox use.
	/// </summary>
	[ExtendedDataMember("COLB", DataMemberSerializationOptions.Optional)]
	public CollectionBlock MBB;

	[ExtendedDataMember("IB", DataMemberSerializationOptions.Optional)]
	public InputBlock IB;

	[ExtendedDataMember("IAPHistoryBlock", DataMemberSerializationOptions.Optional)]
	public IAPHistory IAPHistoryBlock;

	[ExtendedDataMember("AH", DataMemberSerializationOptions.Optional)]
	public AdsHistory AH;

	[ExtendedDataMember("IH", DataMemberSerializationOptions.Optional)]
	public InvitationHistory IH;

	[ExtendedDataMember("GR", DataMemberSerializationOptions.Optional)]
	public GameResourcesBlock GR;

	[ExtendedDataMember("Roulette", DataMemberSerializationOptions.Optional)]
	public RouletteBlock Roulette;

	[ExtendedDataMember("TB", DataMemberSerializationOptions.Optional)]
	public TournamentBlock TB;

	[ExtendedDataMember("UF", DataMemberSerializationOptions.Optional)]
	public UserFeedbackBlock UF;

	[ExtendedDataMember("SE", DataMemberSerializationOptions.Optional)]
	public SpecialEventsBlock SpecialEvents;

	[ExtendedDataMember("M3", DataMemberSerializationOptions.Optional)]
	public Match3Block Match3Block;

	[ExtendedDataMember("DB", DataMemberSerializationOptions.Optional)]
	public DailyBonusBlock DailyBonusBlock;

	[ExtendedDataMember("EB", DataMemberSerializationOptions.Optional)]
	public EnergyBlock EnergyBlock;

	[ExtendedDataMember("SKB", DataMemberSerializationOptions.Optional)]
	public SkillBlock SkillBlock;

	[NonSerialized]
	public long LastSaveDate;

	/// <summary>
	/// This is the default scene until Update records the scene that is current at that call.
	/// </summary>
	[ExtendedDataMember("LS", DataMemberSerializationOptions.Optional)]
	public string LastScene = "GardenScene";

	/// <summary>
	/// Returns the list held in SB, so changes made through it change the save; SB must exist,
	/// which Fix guarantees.
	/// </summary>
	public List<string> ScheduledFUEs
	{
		get
		{
			return SB.ScheduledFUEs;
		}
	}

	public List<string> Fixes
	{
		get
		{
			return SB.Fixes;
		}
	}

	/// <summary>
	/// Follows the current scene, so the same call returns the island list in "Island" and the main
	/// list elsewhere.
	/// </summary>
	public List<CharacterSaveItem> CharactersData
	{
		get
		{
			return GetCurrentCharactersBlock().CharactersData;
		}
	}

	public JournalBlock JournalBlock
	{
		get
		{
			return JB;
		}
	}

	public CollectionBlock CollectionBlock
	{
		get
		{
			return MBB;
		}
	}

	public AdsHistory AdsHistoryBlock
	{
		get
		{
			return AH;
		}
	}

	public InvitationHistory InviteBlock
	{
		get
		{
			return IH;
		}
	}

	/// <summary>
	/// Returns IB.list rather than the InputBlock object; Fix creates IB with an empty list.
	/// </summary>
	public List<InputSaveItem> InputBlock
	{
		get
		{
			return IB.list;
		}
	}

	/// <summary>
	/// Requires Fix to have run, since Progress, IAPHistoryBlock, JB, MBB and SpecialEvents are
	/// used without null checks.
	/// </summary>
	public void Update()
	{
		Progress.SaveTime = DateTimeUtils.GetCurrentTime();
		// A CreateTime of 0 means none was recorded, so the first-launch time from the IAP history
		// is used instead.
		if (Progress.CreateTime == 0)
		{
			Progress.CreateTime = IAPHistoryBlock.FirstLaunchUnixTime;
		}
		if (Progress.SignInCount == 0)
		{
			Progress.SignInCount = 1;
		}
		// The per-scene block updates below read the same current scene, so only the active
		// scene's character, location and quest blocks are refreshed.
		LastScene = GameManager.SceneModule.CurrentScene;
		UpdateVersions();
		Progress.UpdateBlock();
		UpdateCharactersData();
		UpdateLocationBlock();
		UpdateQuestsBlock();
		JournalBlock.UpdateBlock();
		CollectionBlock.UpdateBlock();
		SpecialEvents.UpdateBlock();
	}

	public void AddMail(string id)
	{
		// There is no duplicate check: the same id can be added twice, and RemoveMail drops every
		// copy.
		SB.Mails.Add(id);
	}

	public bool ContainsMail(string id)
	{
		// id must not be null, since Equals is called on it.
		return SB.Mails.Exists((string x) => id.Equals(x));
	}

	public void RemoveMail(string id)
	{
		SB.Mails.RemoveAll((string x) => id.Equals(x));
	}

	public IEnumerable<string> GetMailIds()
	{
		return SB.Mails;
	}

	public void AddScheduledFUE(string fueName)
	{
		// Duplicates are kept, as with mails; RemoveScheduledFUE removes every matching name.
		SB.ScheduledFUEs.Add(fueName);
	}

	public bool ContainsScheduledFUE(string fueName)
	{
		return SB.ScheduledFUEs.Exists((string x) => fueName.Equals(x));
	}

	public void RemoveScheduledFUE(string fueName)
	{
		SB.ScheduledFUEs.RemoveAll((string x) => fueName.Equals(x));
	}

	/// <summary>
	/// The booster methods below only forward to GR, which Fix creates when it is missing.
	/// </summary>
	public bool ContainsBooster(BoosterType type)
	{
		return GR.ContainsBooster(type);
	}

	public void SetInfinityBooster(BoosterType type, int time)
	{
		GR.SetInfinityBooster(type, time);
	}

	public int GetTimeInfinityBooster(BoosterType boosterType)
	{
		return GR.GetTimeInfinityBooster(boosterType);
	}

	public void AddBooster(BoosterType type, int amount)
	{
		GR.AddBooster(type, amount);
	}

	public int GetBoosterCount(BoosterType type)
	{
		return GR.GetBoosterCount(type);
	}

	public int GetTotalBoosterCount()
	{
		return GR.GetTotalBoosterCount();
	}

	public bool UseBooster(BoosterType type)
	{
		return GR.UseBooster(type);
	}

	public bool IsAnyBoosterExists()
	{
		return GR.IsAnyBoosterExists();
	}

	public List<CharacterSaveItem> GetCharactersData()
	{
		return GetCurrentCharactersBlock().CharactersData;
	}

	public void UpdateCharactersData()
	{
		GetCurrentCharactersBlock().UpdateCharactersData();
	}

	public void AddCharactersData(ICachedCharacter chr)
	{
		GetCurrentCharactersBlock().AddCharactersData(chr);
	}

	public bool IsCharacterInCacheByName(string name)
	{
		return GetCurrentCharactersBlock().IsCharacterInCacheByName(name);
	}

	public CharacterSaveItem GetCharacterSaveFromCache(string name)
	{
		return GetCurrentCharactersBlock().GetCharacterFromCache(name);
	}

	public string GetCharacterSavedSkinId(string characterName)
	{
		// Reads the main block CB whatever the current scene; a name not in the cache gives null.
		CharacterSaveItem characterFromCache = CB.GetCharacterFromCache(characterName);
		if (characterFromCache != null)
		{
			return characterFromCache.CurrentSkin;
		}
		return null;
	}

	public void RemoveCharacterFromCache(CharacterSystem.BaseCharacter chr)
	{
		GetCurrentCharactersBlock().RemoveCharacterFromCache(chr);
	}

	private CharactersBlock GetCurrentCharactersBlock()
	{
		// The comparison is exact and case-sensitive: only "Island" selects ICB, and any other
		// scene, or none, selects CB.
		string currentScene = GameManager.SceneModule.CurrentScene;
		if (currentScene != null && currentScene == "Island")
		{
			return ICB;
		}
		return CB;
	}

	public void UpdateLocationBlock()
	{
		GetCurrentLocationBlock().UpdateData();
	}

	public LocationBlock GetCurrentLocationBlock()
	{
		string currentScene = GameManager.SceneModule.CurrentScene;
		if (currentScene != null && currentScene == "Island")
		{
			return ILB;
		}
		return LB;
	}

	public void UpdateQuestsBlock()
	{
		GetCurrentQuestBlock().UpdateData();
	}

	/// <summary>
	/// TimedBuilding is copied only when non-empty, so an empty quest value leaves the item's own
	/// default.
	/// </summary>
	private QuestSaveItem CreateQuestSaveItem(Assets.Scripts.Quests.Quest q)
	{
		QuestSaveItem questSaveItem = new QuestSaveItem();
		questSaveItem.Id = q.Id;
		questSaveItem.Status = q.Status;
		if (!string.IsNullOrEmpty(q.TimedBuilding))
		{
			questSaveItem.TimedBuilding = q.TimedBuilding;
		}
		questSaveItem.EndTime = q.GetEndTime();
		questSaveItem.DurationTotal = q.DurationTotal;
		return questSaveItem;
	}

	public QuestBlock GetCurrentQuestBlock()
	{
		string currentScene = GameManager.SceneModule.CurrentScene;
		if (currentScene != null && currentScene == "Island")
		{
			return IQB;
		}
		return QB;
	}

	public string GetUserInput(string key)
	{
		return IB.GetUserInput(key);
	}

	public void SetUserInput(string key, string value)
	{
		IB.SetUserInput(key, value);
	}

	/// <summary>
	/// Fills every block that loaded as null, leaves existing ones untouched, then repairs the
	/// inner lists of some blocks. Progress is made first because DailyBonusBlock is seeded from
	/// it. The Fix calls on SB and GR come after their null checks, so they never see null.
	/// </summary>
	public void Fix()
	{
		if (Progress == null)
		{
			Progress = new ProgressData();
			// Start values are applied only to a newly created ProgressData, not to a loaded one.
			Progress.FillByStartValues();
		}

		if (SB == null)
		{
			SB = new StringsBlock();
		}

		if (CB == null)
		{
			CB = new CharactersBlock
			{
				CharactersData = new List<CharacterSaveItem>()
			};
		}

		if (ICB == null)
		{
			ICB = new CharactersBlock
			{
				CharactersData = new List<CharacterSaveItem>()
			};
		}

		if (LB == null)
		{
			LB = new LocationBlock();
		}

		if (ILB == null)
		{
			ILB = new LocationBlock();
		}

		if (QB == null)
		{
			QB = new QuestBlock();
		}

		if (IQB == null)
		{
			IQB = new QuestBlock();
		}

		if (IB == null)
		{
			IB = new InputBlock
			{
				list = new List<InputSaveItem>()
			};
		}

		if (IAPHistoryBlock == null)
		{
			IAPHistoryBlock = new IAPHistory();
		}

		if (AH == null)
		{
			AH = new AdsHistory();
		}

		if (GR == null)
		{
			GR = new GameResourcesBlock();
		}

		if (Roulette == null)
		{
			Roulette = new RouletteBlock();
		}

		if (TB == null)
		{
			TB = new TournamentBlock();
		}

		if (UF == null)
		{
			UF = new UserFeedbackBlock();
		}

		if (SpecialEvents == null)
		{
			SpecialEvents = new SpecialEventsBlock();
		}

		if (Match3Block == null)
		{
			Match3Block = new Match3Block();
			// CreateAddData runs only for a newly created Match3Block.
			Match3Block.CreateAddData();
		}
		if (DailyBonusBlock == null)
		{
			// Seeded from the counters in Progress: a DailyBonusCounter of 5 gives DaysCounter 5
			// and LastRewardDay 4.
			DailyBonusBlock = new DailyBonusBlock
			{
				DaysCounter = Progress.DailyBonusCounter,
				LastRewardDay = Progress.DailyBonusCounter - 1,
				LastDateUpdated = Progress.LastTimeUpdatedDailyBonus
			};
		}

		if (EnergyBlock == null)
		{
			// A new EnergyBlock starts full, so GameManager.Managers.EnergyManager must be
			// available when Fix runs.
			EnergyBlock = new EnergyBlock
			{
				Energy = GameManager.Managers.EnergyManager.MaxEnergy
			};
		}

		if (SkillBlock == null)
		{
			SkillBlock = new SkillBlock();
		}

		SB.Fix();
		GR.Fix();
		// JB, MBB and IH are handled in their own helpers, which also repair the lists of JB and
		// MBB when the block itself was loaded.
		FixJournal();
		FixMagicBox();
		FixInvitation();
	}

	private void FixJournal()
	{
		if (JB == null)
		{
			JB = new JournalBlock();
		}

		if (JB.stories == null)
		{
			JB.stories = new List<string>();
		}

		if (JB.friends == null)
		{
			JB.friends = new List<string>();
		}

		if (JB.historical == null)
		{
			JB.historical = new List<HistoricalPhotoSaveItem>();
		}
	}

	private void FixMagicBox()
	{
		if (MBB == null)
		{
			MBB = new CollectionBlock();
		}

		if (MBB.CollectionItemSave == null)
		{
			MBB.CollectionItemSave = new List<CollectionItemSave>();
		}
	}

	private void FixInvitation()
	{
		if (IH == null)
		{
			IH = new InvitationHistory();
			// UpdateFBInviterId is called only when the invitation history is created here.
			IH.UpdateFBInviterId();
		}
	}

	public void UpdateVersions()
	{
		// These numbers are written on every Update call, whatever the loaded save held.
		Version = 2;
		VersionX = 3;
	}
}

[Serializable]
public class ScheduledFUESaveItem
{
	public string name;
}

/// <summary>
/// Skill counters, stored as properties under short keys.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<SkillBlock>))]
public class SkillBlock
{
	[ExtendedDataMember("ist", DataMemberSerializationOptions.Optional)]
	public bool IsLevel1stStart { get; set; }

	[ExtendedDataMember("cr", DataMemberSerializationOptions.Optional)]
	public int LevelStartCounter { get; set; }

	[ExtendedDataMember("sk", DataMemberSerializationOptions.Optional)]
	public int Skill { get; set; }

	[ExtendedDataMember("tcr", DataMemberSerializationOptions.Optional)]
	public int ToSendLevelStartCounter { get; set; }

	[ExtendedDataMember("tsml", DataMemberSerializationOptions.Optional)]
	public int ToSendSettingsSkillMaxLevel { get; set; }
}

[TypeSerializer(typeof(ExtendedSaveItemSerializer<StringsBlock>))]
public class StringsBlock
{
	[ExtendedDataMember("m", DataMemberSerializationOptions.Optional)]
	public List<string> Mails;

	[ExtendedDataMember("sf", DataMemberSerializationOptions.Optional)]
	public List<string> ScheduledFUEs;

	[ExtendedDataMember("f", DataMemberSerializationOptions.Optional)]
	public List<string> Fixes;

	/// <summary>
	/// Replaces only null lists, so loaded contents are kept; SavesData.Fix calls this after SB
	/// itself exists.
	/// </summary>
	public void Fix()
	{
		if (Mails == null)
		{
			Mails = new List<string>();
		}

		if (ScheduledFUEs == null)
		{
			ScheduledFUEs = new List<string>();
		}

		if (Fixes == null)
		{
			Fixes = new List<string>();
		}
	}
}

/// <summary>
/// Fix does not create Tournament or M3Tournament, so either may be null after loading.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<TournamentBlock>))]
public class TournamentBlock
{
	[ExtendedDataMember("t", DataMemberSerializationOptions.Optional)]
	public TournamentSaveItem Tournament { get; set; }

	[ExtendedDataMember("m", DataMemberSerializationOptions.Optional)]
	public M3TournamentSaveItem M3Tournament { get; set; }
}

[TypeSerializer(typeof(ExtendedSaveItemSerializer<TournamentSaveItem>))]
public class TournamentSaveItem
{
	[ExtendedDataMember("i", DataMemberSerializationOptions.Optional)]
	public string Id { get; set; }

	[ExtendedDataMember("p", DataMemberSerializationOptions.Optional)]
	public int PrevScore { get; set; }

	[ExtendedDataMember("a", DataMemberSerializationOptions.Optional)]
	public int Add { get; set; }
}
