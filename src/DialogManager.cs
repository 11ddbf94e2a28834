using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The dialogs, made from their prefabs (ResourceLocator) under the main UI, and the queue of dialogs waiting to open.
/// </summary>
public class DialogManager : IDialogManager
{
    private readonly Dictionary<string, BaseDialog> _dialogs = new Dictionary<string, BaseDialog>();
    private readonly List<BaseDialog> _opened = new List<BaseDialog>();
    private readonly Queue<Action> _queue = new Queue<Action>();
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
        if (!_dialogs.TryGetValue(dialogName, out BaseDialog dialog) || dialog == null)
        {
            dialog = UnityEngine.Object.Instantiate(ResourceLocator.LoadPrefab<T>(dialogName), UIMainController.Instance.transform);
            dialog.name = dialogName;
            dialog.gameObject.SetActive(false);
            _dialogs[dialogName] = dialog;
        }
        return dialog as T;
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
        _queue.Enqueue(() => Open(dialogName, onClose, param));
        ProccessDialogs();
    }

    public void ProccessDialogs()
    {
        if (!_stopShowQueue && _queue.Count > 0 && !HasOpenedDialogs())
        {
            _queue.Dequeue().Invoke();
        }
    }

    public void CloseAllOpenedDialogs(BaseDialog except)
    {
        foreach (BaseDialog dialog in _opened.ToArray())
        {
            if (dialog != null && dialog != except)
            {
                dialog.Close();
            }
        }
    }

    public bool HasOpenedDialogs()
    {
        _opened.RemoveAll(x => x == null);
        return _opened.Count > 0;
    }
}
