/*
 * Hands out one shared instance per interface type: the first Get for a type runs its factory and
 * stores the result, and later calls return that stored object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game's managers by interface, each made on first use.
/// </summary>
public static class ManagerLocator
{
    private static readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>
    {
        { typeof(IDialogManager), () => new DialogManager() }
    };

    private static readonly Dictionary<Type, object> _managers = new Dictionary<Type, object>();

    public static T Get<T>() where T : class
    {
        if (!_managers.TryGetValue(typeof(T), out object manager))
        {
            // A type with no factory entry throws KeyNotFoundException here.
            _managers[typeof(T)] = manager = _factories[typeof(T)]();
        }
        return (T)manager;
    }
}
