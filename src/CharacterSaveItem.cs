using UnityEngine;
using GameDevWare.Serialization;

/// <summary>
/// One garden character as saved (CharactersBlock "l"): name, prefab, skin, pose and idle state.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<CharacterSaveItem>))]
public class CharacterSaveItem
{
    [ExtendedDataMember("n")]
    public string Name;

    [ExtendedDataMember("p")]
    public string PrefabName;

    [ExtendedDataMember("s")]
    public string CurrentSkin;

    [ExtendedDataMember("i")]
    public bool IdleEnabled;

    [ExtendedDataMember("a")]
    public string AnimBoolParameter;

    [ExtendedDataMember("d")]
    public bool IsDisabledOnScene;

    /// <summary>
    /// x, y, z.
    /// </summary>
    [ExtendedDataMember("pos")]
    public float[] Position;

    /// <summary>
    /// x, y, z, w of the rotation quaternion.
    /// </summary>
    [ExtendedDataMember("rot")]
    public float[] Rotation;

    public void SetPosition(Vector3 position)
    {
        Position = new[] { position.x, position.y, position.z };
    }

    public void SetRotation(Quaternion rotation)
    {
        Rotation = new[] { rotation.x, rotation.y, rotation.z, rotation.w };
    }
}
