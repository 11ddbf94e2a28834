/*
 * Extension that invokes a UnityEvent only when the reference is not null.
 */
using UnityEngine.Events;

namespace Core
{
    public static class UnityEventExtension
    {
        public static void InvokeNullable(this UnityEvent unityEvent)
        {
            unityEvent?.Invoke();
        }
    }
}
