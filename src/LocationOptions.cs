using System;

/// <summary>
/// The locations a shop lot belongs to; None for a lot of no location (a wardrobe item).
/// </summary>
[Flags]
public enum LocationOptions
{
    None = 0,
    MainScene = 1,
    Island = 2
}
