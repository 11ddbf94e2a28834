using System;

/// <summary>
/// A story photo of the journal.
/// </summary>
[Serializable]
public class StoryPhoto
{
    public string Id;

    public bool Unlocked;
}
