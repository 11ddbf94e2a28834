using System;

/// <summary>
/// A letter from the game server: its text is a plain format string (a letter) or "sheet&amp;key" of a localized
/// one, formatted with args.
/// </summary>
public class ServerLetterInfo : InboxMessage
{
    public class BaseLetterInfo
    {
        public string text;
        public bool isLetter;
        public object[] args = new object[0];
    }

    public string id;
    public string name;
    public BaseLetterInfo info = new BaseLetterInfo();

    /// <summary>
    /// Marks the letter read on the server; onDone gets whether the server took it.
    /// </summary>
    public void Accept(Action<bool> onDone)
    {
        GameServer.Instance.Request("acceptLetter", id, response => onDone(response != null));
    }
}
