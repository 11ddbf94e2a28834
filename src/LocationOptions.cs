using System;

/// <summary>
/// The locations a thing belongs to: the main garden scene, the island, or both.
/// </summary>
[Flags]
public enum LocationOptions
{
    MainScene = 1,
    Island = 2
}
