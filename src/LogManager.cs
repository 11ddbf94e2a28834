using System;
using Assets.Scripts.Server;

/// <summary>
/// Sends the device's logs to the back office for support.
/// </summary>
public class LogManager
{
    private static LogManager _instance;

    public static LogManager Instance
    {
        get { return _instance ?? (_instance = new LogManager()); }
    }

    /// <summary>
    /// onDone, when given, is told whether the upload went through.
    /// </summary>
    public void UploadToServer(Action<bool> onDone)
    {
        Server.Instance.Send("backoffice/logs", AppUtils.GetDeviceId(), response =>
        {
            if (onDone != null)
                onDone(response != null);
        });
    }
}
