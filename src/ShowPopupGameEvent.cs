/*
 * A queued event that opens a UI window of type T by name, passes it to an optional start action,
 * and counts as done once the window is missing or hidden.
 */
using System;
using UnityEngine;

public class ShowPopupGameEvent<T> : BaseGameEvent where T : UIBaseWindow
{
	private string _popupName;

	private Action<T> _onStartAction;

	private T _window;

	private string _namePostfix;

	public ShowPopupGameEvent(string popupName, Action<T> onStartAction, GameEventsPriority priority = GameEventsPriority.Normal, string namePostfix = "")
		: base(priority)
	{
		_popupName = popupName;
		_onStartAction = onStartAction;
		_namePostfix = namePostfix;
	}

	public override string GetName()
	{
		// Example: popup "Shop" with an empty postfix gives "window.Shop.", and a postfix lets the
		// same window be queued more than once.
		return string.Format("window.{0}.{1}", _popupName, _namePostfix);
	}

	public override void Start()
	{
		_window = UIMainController.Instance.GetWindow<T>(_popupName);
		// The casts to UnityEngine.Object apply Unity's null comparison, so a destroyed window
		// counts as null.
		if ((UnityEngine.Object)_window != (UnityEngine.Object)null && _onStartAction != null)
		{
			_onStartAction(_window);
		}
	}

	public override bool IsCompleted()
	{
		// If no window was found, the event completes at once.
		return (UnityEngine.Object)_window == (UnityEngine.Object)null || !_window.IsWindowVisible();
	}
}
