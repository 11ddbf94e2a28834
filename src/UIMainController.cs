using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The main UI: its windows by name (loaded from their prefabs on first use) and the UI events sent to the
/// active windows and the open dialogs. Kept across scene loads.
/// </summary>
public class UIMainController : MonoSingleton<UIMainController>
{
    private readonly Dictionary<string, UIBaseWindow> _windows = new Dictionary<string, UIBaseWindow>();

    /// <summary>While set, the back button does not close dialogs.</summary>
    public bool BlockEscapeButton { get; set; }

    /// <summary>The garden's main window (the HUD).</summary>
    public UIGameWindow MainUIDialog
    {
        get { return GetWindow<UIGameWindow>("GameUI"); }
    }

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The canvas the main UI draws on: the controller's own object, which holds the windows.
    /// </summary>
    public Canvas GetUICanvas()
    {
        Canvas canvas = GetComponent<Canvas>();
        return canvas != null ? canvas : gameObject.AddComponent<Canvas>();
    }

    /// <summary>
    /// The window of that name, loaded from its prefab when it is not there yet.
    /// </summary>
    public T GetWindow<T>(string windowName) where T : UIBaseWindow
    {
        if (!HasWindow(windowName))
        {
            LoadWindowByPrefab(Resources.Load<T>(windowName));
        }
        return _windows[windowName] as T;
    }

    public bool HasWindow(string windowName)
    {
        return _windows.TryGetValue(windowName, out UIBaseWindow window) && window != null;
    }

    public T LoadWindowByPrefab<T>(T prefab) where T : UIBaseWindow
    {
        T window = Instantiate(prefab, transform);
        AddWindow(window, prefab.name);
        return window;
    }

    public void AddWindow(UIBaseWindow window, string windowName)
    {
        window.name = windowName;
        _windows[windowName] = window;
    }

    public void NotifyActiveWindows(UIEventsArgs args)
    {
        foreach (UIBaseWindow window in _windows.Values.ToList())
        {
            if (window != null && window.gameObject.activeInHierarchy)
            {
                window.ReceiveUIEvents(args);
            }
        }
        foreach (BaseDialog dialog in FindObjectsOfType<BaseDialog>())
        {
            if (dialog.IsOpened)
            {
                dialog.ReceiveUIEvents(args);
            }
        }
    }
}
