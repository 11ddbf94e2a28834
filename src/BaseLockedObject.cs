using System;

/// <summary>
/// Something the player unlocks (a shop lot): its id and whether it is still locked.
/// </summary>
[Serializable]
public class BaseLockedObject
{
    public string Id;

    public bool Locked = true;
}
