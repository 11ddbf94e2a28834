using UnityEngine;

/// <summary>
/// How fast chips slide into their slots, in slots per second.
/// </summary>
public class GravitySettings : ScriptableObject
{
    public const float DefaultFallSpeed = 12f;

    public float fallSpeed = DefaultFallSpeed;
}
