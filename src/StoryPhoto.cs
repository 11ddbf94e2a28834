using System;

/// <summary>
/// A journal story photo.
/// </summary>
[Serializable]
public class StoryPhoto
{
    public string Id;
    public bool Unlocked;
}
