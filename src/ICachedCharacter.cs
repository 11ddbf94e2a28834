using UnityEngine;

/// <summary>
/// A character whose state the save keeps between sessions.
/// </summary>
public interface ICachedCharacter
{
    bool IsDisabledOnScene { get; }

    string GetCharacterName();

    string GetPrefabName();

    string GetCurrentCharacterSkin();

    bool IsIdleEnabled();

    Vector3 GetPosition();

    Quaternion GetRotation();

    string GetAnimBoolParam();
}
