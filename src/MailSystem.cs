using System.Collections.Generic;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// The mails the game can send, read from Resources/Mails.
/// </summary>
public class MailSystem
{
    public const string DATA_PATH = "Mails";

    private readonly List<Mail> _mails;

    /// <summary>
    /// The mails config.
    /// </summary>
    public class Data : ScriptableObject
    {
        public List<Mail> mails = new List<Mail>();
    }

    public MailSystem()
    {
        Data data = Resources.Load<Data>(DATA_PATH);
        _mails = data == null ? new List<Mail>() : data.mails;
    }

    public Mail GetMailById(string id)
    {
        return _mails.Find(x => x.Id == id);
    }

    /// <summary>
    /// Gives the mail's hearts and takes it out of the saved inbox; save writes the save at once.
    /// </summary>
    public void ClaimMail(Mail mail, bool save)
    {
        if (mail.Hearts > 0)
        {
            GameController.Instance.AddHearts(mail.Hearts);
        }
        StorageController.Instance.SavesData.RemoveMail(mail.Id);
        if (save)
        {
            StorageController.Instance.SaveAll();
        }
    }
}
