using System;

/// <summary>
/// The gardens a thing belongs to, as bit flags: the main scene, the island or both.
/// </summary>
[Flags]
public enum LocationOptions
{
    MainScene = 1,
    Island = 2
}
