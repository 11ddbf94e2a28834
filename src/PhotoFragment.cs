using System;

/// <summary>
/// A piece of a historical photo; ids run from 1 to 64 (bit id-1 of the saved mask).
/// </summary>
[Serializable]
public class PhotoFragment
{
    public int Id;
    public bool Unlocked;
}
