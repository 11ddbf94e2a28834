using System;
using System.Collections.Generic;

/// <summary>
/// A historical photo of the journal, put together from fragments.
/// </summary>
[Serializable]
public class HistoricalPhoto
{
    public string Id;

    public List<PhotoFragment> Fragments = new List<PhotoFragment>();

    public List<PhotoFragment> GetUnlockedFragments()
    {
        return Fragments.FindAll(x => x.Unlocked);
    }
}
