using System;
using UnityEngine;
using UnityEngine.Events;

public static class EventHelper
{
    /// <summary>
    /// Calls the event when it is set; an exception thrown by a listener is logged and does not reach the caller.
    /// </summary>
    public static void SafeCall(Action action)
    {
        if (action == null) return;
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public static void SafeCall<T0, T1>(UnityEvent<T0, T1> unityEvent, T0 arg0, T1 arg1)
    {
        if (unityEvent == null) return;
        SafeCall(() => unityEvent.Invoke(arg0, arg1));
    }
}
