using System;
using System.Collections.Generic;

/// <summary>
/// Handlers are registered under every interface they implement; Call runs an action on each
/// handler of the asked interface, in the order they were added.
/// </summary>
public class EventManager
{
    private static EventManager _instance;
    private readonly Dictionary<Type, List<object>> _handlers = new Dictionary<Type, List<object>>();

    public static EventManager Instance
    {
        get { return _instance ?? (_instance = new EventManager()); }
    }

    public void AddHandlers<T>(IEnumerable<T> handlers)
    {
        foreach (T handler in handlers)
        {
            foreach (Type type in handler.GetType().GetInterfaces())
            {
                List<object> list;
                if (!_handlers.TryGetValue(type, out list))
                    _handlers[type] = list = new List<object>();
                if (!list.Contains(handler))
                    list.Add(handler);
            }
        }
    }

    public void RemoveHandlers<T>(IEnumerable<T> handlers)
    {
        foreach (T handler in handlers)
        {
            foreach (List<object> list in _handlers.Values)
                list.Remove(handler);
        }
    }

    /// <summary>
    /// Works on a copy, so a handler may add or remove handlers while it is called.
    /// </summary>
    public void Call<T>(Action<T> action)
    {
        List<object> list;
        if (!_handlers.TryGetValue(typeof(T), out list))
            return;

        foreach (object handler in list.ToArray())
            action((T)handler);
    }
}
