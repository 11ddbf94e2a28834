/*
 * Invoke helpers for UnityEvent with zero, one or two arguments; each calls Invoke only when the
 * event reference is not null.
 */
using UnityEngine.Events;

public static class UnityEventExtension
{
    public static void InvokeNullable(this UnityEvent unityEvent)
    {
        unityEvent?.Invoke();
    }

    public static void InvokeNullable<T0>(this UnityEvent<T0> unityEvent, T0 arg)
    {
        unityEvent?.Invoke(arg);
    }
    
    public static void InvokeNullable<T0, T1>(this UnityEvent<T0, T1> unityEvent, T0 arg0, T1 arg1)
    {
        unityEvent?.Invoke(arg0, arg1);
    }
}
