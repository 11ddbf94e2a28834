using GameDevWare.Serialization;
using UnityEngine;

/// <summary>
/// What the device keeps in PlayerPrefs: the save as JSON text and a generated device id.
/// </summary>
public class LocalStorage
{
    private const string SavesKey = "saves";
    private const string FakeDeviceIdKey = "fake_device_id";

    /// <summary>
    /// The stored save as written, before any repair (Fix); null when there is none.
    /// </summary>
    public SavesData GetLocalSaves()
    {
        string text = PlayerPrefs.GetString(SavesKey, null);
        return string.IsNullOrEmpty(text) ? null : Json.Deserialize<SavesData>(text);
    }

    /// <summary>
    /// Writes the save's text; toDisk also writes PlayerPrefs to its file now.
    /// </summary>
    public void SetLocalSaves(SavesData saves, bool toDisk)
    {
        PlayerPrefs.SetString(SavesKey, Json.SerializeToString(saves));
        if (toDisk)
        {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Empty when no id was generated.
    /// </summary>
    public string GetFakeDeviceId()
    {
        return PlayerPrefs.GetString(FakeDeviceIdKey, string.Empty);
    }

    public void SaveFakeDeviceId(string deviceId)
    {
        PlayerPrefs.SetString(FakeDeviceIdKey, deviceId);
        PlayerPrefs.Save();
    }
}
