using Assets.Scripts.Server;
using UnityEngine;

/// <summary>
/// The support back office.
/// </summary>
public static class BackOffice
{
    /// <summary>
    /// Opens the FAQ page the back office names; without a connection nothing opens.
    /// </summary>
    public static void ShowFAQ()
    {
        Server.Instance.Send("backoffice/faq", null, url =>
        {
            if (!string.IsNullOrEmpty(url))
                Application.OpenURL(url);
        });
    }
}
