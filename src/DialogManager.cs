/*
 * Keeps one live copy of each dialog by name and opens queued dialogs one at a time. GetDialog
 * makes a copy from its prefab, inactive under the main UI, and hooks its close events: when
 * closing starts the copy is marked in _closed, and when closing ends OnClosed runs the stored
 * callback, destroys the copy if a newer one has taken its name, and opens the next queued dialog.
 * The queue moves only while StopShowQueue is off and no dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The dialogs, made from their prefabs (ResourceLocator) under the main UI, and the queue of dialogs waiting to open.
/// Each opening gets a fresh dialog: one that has closed is replaced by a new copy of its prefab.
/// </summary>
public class DialogManager : IDialogManager
{
    /// <summary>
    /// Each name maps to its newest copy; a copy still closing may already be replaced here.
    /// </summary>
    private readonly Dictionary<string, BaseDialog> _dialogs = new Dictionary<string, BaseDialog>();
    /// <summary>
    /// Dialogs whose closing has begun; these are replaced, not reopened.
    /// </summary>
    private readonly HashSet<BaseDialog> _closed = new HashSet<BaseDialog>();
    /// <summary>
    /// The callback runs once, when the dialog's closing ends, and is then removed.
    /// </summary>
    private readonly Dictionary<BaseDialog, Action> _onClose = new Dictionary<BaseDialog, Action>();
    private readonly Queue<KeyValuePair<string, Action>> _queue = new Queue<KeyValuePair<string, Action>>();
    private bool _stopShowQueue;

    public bool StopShowQueue
    {
        get { return _stopShowQueue; }
        set
        {
            _stopShowQueue = value;
            // Clearing the flag resumes the queue at once.
            ProccessDialogs();
        }
    }

    public T GetDialog<T>(string dialogName) where T : BaseDialog
    {
        T dialog = GetDialogByName<T>(dialogName);
        // A closed dialog is never reused: a hidden one is destroyed here, and one still closing
        // is left for OnClosed, which destroys it once its name maps to the new copy.
        if (dialog != null && !dialog.IsOpened && _closed.Contains(dialog))
        {
            // A dialog still playing its close goes once it is hidden.
            if (!dialog.gameObject.activeSelf)
            {
                Discard(dialog);
            }
            dialog = null;
        }
        if (dialog == null)
        {
            dialog = UnityEngine.Object.Instantiate(ResourceLocator.LoadPrefab<T>(dialogName), UIMainController.Instance.transform);
            dialog.name = dialogName;
            dialog.gameObject.SetActive(false);
            _dialogs[dialogName] = dialog;
            T made = dialog;
            made.OnWindowClose.AddListener(() => _closed.Add(made));
            made.OnWindowClosed.AddListener(() => OnClosed(dialogName, made));
        }
        return dialog;
    }

    public T GetDialogByName<T>(string dialogName) where T : BaseDialog
    {
        // The null check also catches a copy Unity has destroyed, and a type other than T gives
        // null.
        return _dialogs.TryGetValue(dialogName, out BaseDialog dialog) && dialog != null ? dialog as T : null;
    }

    public void Open<T>(string dialogName, Action<T> onClose = null, params object[] param) where T : BaseDialog
    {
        T dialog = GetDialog<T>(dialogName);
        // An open dialog keeps its first callback, so opening it again registers no other.
        if (!dialog.IsOpened && onClose != null)
        {
            _onClose[dialog] = () => onClose(dialog);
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
            // Only one dialog opens per call; the next opens from OnClosed once this one has
            // closed.
            _queue.Dequeue().Value.Invoke();
        }
    }

    /// <summary>
    /// A dialog counts from its opening, by this manager or by its own Open, until its closing starts.
    /// </summary>
    public bool HasOpenedDialogs()
    {
        return Opened().Any();
    }

    public void Close<T>() where T : BaseDialog
    {
        CloseAll(x => x is T);
    }

    public void CloseAllOpenedDialogs(BaseDialog except)
    {
        CloseAll(x => x != except);
    }

    private IEnumerable<BaseDialog> Opened()
    {
        return _dialogs.Values.Where(x => x != null && x.IsOpened);
    }

    private void CloseAll(Func<BaseDialog, bool> match)
    {
        // The list is copied first, since closing can run OnClosed, which may open a queued dialog
        // and change _dialogs during the loop.
        foreach (BaseDialog dialog in Opened().Where(match).ToList())
        {
            dialog.Close();
        }
    }

    private void OnClosed(string dialogName, BaseDialog dialog)
    {
        _closed.Add(dialog);
        if (_onClose.TryGetValue(dialog, out Action onClose))
        {
            _onClose.Remove(dialog);
            onClose();
        }
        // This is true when a newer copy took the name while this one was closing.
        if (GetDialogByName<BaseDialog>(dialogName) != dialog)
        {
            Discard(dialog);
        }
        ProccessDialogs();
    }

    private void Discard(BaseDialog dialog)
    {
        // The closed mark is dropped too, so nothing keeps the destroyed copy.
        _closed.Remove(dialog);
        UnityEngine.Object.Destroy(dialog.gameObject);
    }
}
