using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The dialogs, made from their prefabs (ResourceLocator) under the main UI, and the queue of dialogs waiting to open.
/// </summary>
public class DialogManager : IDialogManager
{
    private readonly Dictionary<string, BaseDialog> _dialogs = new Dictionary<string, BaseDialog>();
    private readonly List<BaseDialog> _opened = new List<BaseDialog>();
    private readonly Queue<KeyValuePair<string, Action>> _queue = new Queue<KeyValuePair<string, Action>>();
    private bool _stopShowQueue;

    public bool StopShowQueue
    {
        get { return _stopShowQueue; }
        set
        {
            _stopShowQueue = value;
            ProccessDialogs();
        }
    }

    public T GetDialog<T>(string dialogName) where T : BaseDialog
    {
        T dialog = GetDialogByName<T>(dialogName);
        if (dialog == null)
        {
            dialog = UnityEngine.Object.Instantiate(ResourceLocator.LoadPrefab<T>(dialogName), UIMainController.Instance.transform);
            dialog.name = dialogName;
            dialog.gameObject.SetActive(false);
            _dialogs[dialogName] = dialog;
        }
        return dialog;
    }

    public T GetDialogByName<T>(string dialogName) where T : BaseDialog
    {
        return _dialogs.TryGetValue(dialogName, out BaseDialog dialog) && dialog != null ? dialog as T : null;
    }

    public void Open<T>(string dialogName, Action<T> onClose = null, params object[] param) where T : BaseDialog
    {
        T dialog = GetDialog<T>(dialogName);
        if (!_opened.Contains(dialog))
        {
            _opened.Add(dialog);
            UnityAction onClosed = null;
            onClosed = () =>
            {
                dialog.OnWindowClosed.RemoveListener(onClosed);
                _opened.Remove(dialog);
                onClose?.Invoke(dialog);
                ProccessDialogs();
            };
            dialog.OnWindowClosed.AddListener(onClosed);
        }
        dialog.Open(param);
    }

    public void OpenInQueue<T>(string dialogName, Action<T> onClose = null, params object[] param) where T : BaseDialog
    {
        _queue.Enqueue(new KeyValuePair<string, Action>(dialogName, () => Open(dialogName, onClose, param)));
        ProccessDialogs();
    }

    public bool IsDialogueQueued(string dialogName)
    {
        return _queue.Any(x => x.Key == dialogName);
    }

    public void ProccessDialogs()
    {
        if (!_stopShowQueue && _queue.Count > 0 && !HasOpenedDialogs())
        {
            _queue.Dequeue().Value.Invoke();
        }
    }

    /// <summary>
    /// A dialog counts from its opening until its closing starts.
    /// </summary>
    public bool HasOpenedDialogs()
    {
        _opened.RemoveAll(x => x == null);
        return _opened.Any(x => x.IsOpened);
    }

    public void Close<T>() where T : BaseDialog
    {
        CloseAll(x => x is T);
    }

    public void CloseAllOpenedDialogs(BaseDialog except)
    {
        CloseAll(x => x != except);
    }

    private void CloseAll(Func<BaseDialog, bool> match)
    {
        foreach (BaseDialog dialog in _opened.Where(x => x != null && match(x)).ToList())
        {
            dialog.Close();
        }
    }
}
