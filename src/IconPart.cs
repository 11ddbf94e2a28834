using UnityEngine;

/// <summary>
/// The part of a special event that puts its icon on the game screen (UISpecialEventIcon); the icon acts on
/// the part's event.
/// </summary>
public class IconPart : EventPart
{
    /// <summary>
    /// The icon's prefab (a UISpecialEventIcon) under Resources.
    /// </summary>
    public string iconPrefab;

    private UISpecialEventIcon _icon;

    /// <summary>
    /// Puts the icon on the game window's icons, or takes it away.
    /// </summary>
    public void ShowIcon(bool show)
    {
        if (show && _icon == null)
        {
            _icon = Object.Instantiate(Resources.Load<UISpecialEventIcon>(iconPrefab), UIMainController.Instance.MainUIDialog.icons.transform);
            _icon.Init(this);
        }
        else if (!show && _icon != null)
        {
            Object.Destroy(_icon.gameObject);
            _icon = null;
        }
    }
}
