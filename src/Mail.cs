using System;

/// <summary>
/// A mail of the inbox: its window prefab (under Resources/MailWindows) and the hearts it gives.
/// </summary>
[Serializable]
public class Mail
{
    public string Id;

    public string PrefabName;

    public int Hearts;
}
