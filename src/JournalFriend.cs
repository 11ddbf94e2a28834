using System;

/// <summary>
/// A character in the journal's friends page.
/// </summary>
[Serializable]
public class JournalFriend
{
    public string Id;
    public bool Unlocked;
}
