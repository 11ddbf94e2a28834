/*
 * UpdateBlock rebuilds the journal save lists from GameController's Journal: unlocked story ids,
 * ids of unlocked friends, and each historical photo with a bitmask of its unlocked fragments.
 * Each list is cleared and refilled, never merged, so it must be non-null before UpdateBlock runs.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<JournalBlock>))]
public class JournalBlock
{
	[ExtendedDataMember("s")]
	public List<string> stories;

	[ExtendedDataMember("f")]
	public List<string> friends;

	[ExtendedDataMember("h")]
	public List<HistoricalPhotoSaveItem> historical;

	[ExtendedDataMember("r")]
	public int rewardId;

	[ExtendedDataMember("lrk")]
	public int lastRewardKeys;

	public void UpdateBlock()
	{
		UpdateStories();
		UpdateFriends();
		UpdateHistorical();
	}

	private void UpdateStories()
	{
		stories.Clear();
		// Only unlocked story photos are returned here, so every id is added.
		foreach (StoryPhoto unlockedStoryPhoto in MonoSingleton<GameController>.Instance.Journal.GetUnlockedStoryPhotos())
		{
			stories.Add(unlockedStoryPhoto.Id);
		}
	}

	private void UpdateFriends()
	{
		friends.Clear();
		foreach (JournalFriend allJournalFriend in MonoSingleton<GameController>.Instance.Journal.GetAllJournalFriends())
		{
			// Friends are filtered here, and only unlocked ones are saved.
			if (allJournalFriend.Unlocked)
			{
				friends.Add(allJournalFriend.Id);
			}
		}
	}

	private void UpdateHistorical()
	{
		historical.Clear();
		foreach (HistoricalPhoto allHistoricalPhoto in MonoSingleton<GameController>.Instance.Journal.GetAllHistoricalPhotos())
		{
			// Every historical photo gets a record, even one with no unlocked fragments; its mask
			// is then 0.
			HistoricalPhotoSaveItem historicalPhotoSaveItem = new HistoricalPhotoSaveItem
			{
				Id = allHistoricalPhoto.Id,
				Frags = 0L
			};
			List<PhotoFragment> unlockedFragments = allHistoricalPhoto.GetUnlockedFragments();
			foreach (PhotoFragment item in unlockedFragments)
			{
				// Fragment ids are 1-based: id 1 sets bit 0, and id 3 sets bit 2 (value 4). C#
				// uses only the low six bits of a long shift count, so only ids 1 to 64 map to
				// distinct bits.
				historicalPhotoSaveItem.Frags |= 1L << item.Id - 1;
			}
			historical.Add(historicalPhotoSaveItem);
		}
	}

	public bool CheckFUEQuestByCoinsFlags()
	{
		// Always returns true.
		return true;
	}
}
