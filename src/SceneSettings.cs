using UnityEngine;

/// <summary>
/// Scene layout switches, shipped as the Resources asset "SceneSettings".
/// </summary>
public class SceneSettings : ScriptableObject
{
    /// <summary>The old scene system lays the ground on x/z; the new one on x/y.</summary>
    public bool oldSystem;
}
