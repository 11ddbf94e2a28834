using System;

public static class InvokeExtension
{
    /// <summary>
    /// Calls the action with value, or does nothing when there is no action.
    /// </summary>
    public static void InvokeNullable<T>(this Action<T> action, T value)
    {
        if (action != null)
        {
            action(value);
        }
    }
}
