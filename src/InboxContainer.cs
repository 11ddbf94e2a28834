using System.Collections.Generic;

/// <summary>
/// The rows the inbox shows; their number is the inbox icon's badge (MessagesManager's key).
/// </summary>
public static class InboxContainer
{
    private static readonly List<UIRequestItem> _items = new List<UIRequestItem>();

    public static void Add(UIRequestItem item)
    {
        if (!_items.Contains(item))
        {
            _items.Add(item);
        }
        UpdateBadge();
    }

    public static void Remove(UIRequestItem item)
    {
        _items.Remove(item);
        UpdateBadge();
    }

    private static void UpdateBadge()
    {
        _items.RemoveAll(x => x == null);
        if (GameController.HasInstance && GameController.Instance.UINotifications != null)
        {
            GameController.Instance.UINotifications.SetCount(MessagesManager.NotificationKey, _items.Count);
        }
    }
}
