using System;

/// <summary>
/// Opens dialogs by name, at once or in a queue that shows one dialog at a time.
/// </summary>
public interface IDialogManager
{
    /// <summary>While set, queued dialogs wait.</summary>
    bool StopShowQueue { get; set; }

    /// <summary>The dialog of that name, made (closed) if there is none yet.</summary>
    T GetDialog<T>(string dialogName) where T : BaseDialog;

    /// <summary>The dialog of that name if it has been made, else null.</summary>
    T GetDialogByName<T>(string dialogName) where T : BaseDialog;

    /// <summary>Opens the dialog now; onClose gets it once it has closed.</summary>
    void Open<T>(string dialogName, Action<T> onClose = null, params object[] param) where T : BaseDialog;

    /// <summary>Opens the dialog once no other is open and the queue is not stopped.</summary>
    void OpenInQueue<T>(string dialogName, Action<T> onClose = null, params object[] param) where T : BaseDialog;

    /// <summary>Opens the next queued dialog if it may show now.</summary>
    void ProccessDialogs();

    bool HasOpenedDialogs();

    bool IsDialogueQueued(string dialogName);

    /// <summary>Closes the open dialogs of that type.</summary>
    void Close<T>() where T : BaseDialog;

    /// <summary>Closes every open dialog but the one given (none when null).</summary>
    void CloseAllOpenedDialogs(BaseDialog except);
}
