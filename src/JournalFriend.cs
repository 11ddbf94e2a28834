using System;

/// <summary>
/// A friend page of the journal.
/// </summary>
[Serializable]
public class JournalFriend
{
    public string Id;

    public bool Unlocked;
}
