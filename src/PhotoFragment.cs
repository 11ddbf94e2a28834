using System;

/// <summary>
/// A fragment of a historical photo; ids run from 1 (bit Id - 1 of the saved mask).
/// </summary>
[Serializable]
public class PhotoFragment
{
    public int Id;

    public bool Unlocked;
}
