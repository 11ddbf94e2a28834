using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The journal's story photos, friends and historical photos, read from Resources/Journal.
/// </summary>
public class JournalController
{
    public const string DATA_PATH = "Journal";

    private readonly Data _data;

    /// <summary>
    /// The journal config.
    /// </summary>
    public class Data : ScriptableObject
    {
        public List<StoryPhoto> stories = new List<StoryPhoto>();

        public List<JournalFriend> friends = new List<JournalFriend>();

        public List<HistoricalPhoto> historical = new List<HistoricalPhoto>();
    }

    /// <summary>
    /// A fresh copy of the config, so runtime changes never reach the loaded asset.
    /// </summary>
    public JournalController()
    {
        Data data = Resources.Load<Data>(DATA_PATH);
        _data = data == null ? ScriptableObject.CreateInstance<Data>() : Object.Instantiate(data);
    }

    public List<StoryPhoto> GetUnlockedStoryPhotos()
    {
        return _data.stories.FindAll(x => x.Unlocked);
    }

    public List<JournalFriend> GetAllJournalFriends()
    {
        return _data.friends;
    }

    public List<HistoricalPhoto> GetAllHistoricalPhotos()
    {
        return _data.historical;
    }

    /// <summary>
    /// Unlocks what the saved block lists (fragment n by bit n - 1); null lists unlock nothing.
    /// </summary>
    public void ApplyProgress(JournalBlock block)
    {
        foreach (StoryPhoto story in _data.stories)
        {
            story.Unlocked = block.stories != null && block.stories.Contains(story.Id);
        }
        foreach (JournalFriend friend in _data.friends)
        {
            friend.Unlocked = block.friends != null && block.friends.Contains(friend.Id);
        }
        foreach (HistoricalPhoto photo in _data.historical)
        {
            HistoricalPhotoSaveItem saved = block.historical == null ? null : block.historical.Find(x => x.Id == photo.Id);
            foreach (PhotoFragment fragment in photo.Fragments)
            {
                fragment.Unlocked = saved != null && (saved.Frags & (1L << fragment.Id - 1)) != 0;
            }
        }
    }
}
