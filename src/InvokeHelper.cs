using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a delay on a singleton that survives scene loads.
/// </summary>
public class InvokeHelper : MonoSingleton<InvokeHelper>
{
    /// <summary>
    /// The delay is in seconds of game time, or of real time when ignoreTimeScale is set.
    /// </summary>
    public static void Invoke(Action action, float delay, bool ignoreTimeScale = false)
    {
        CreateInstance(true).StartCoroutine(InvokeRoutine(action, delay, ignoreTimeScale));
    }

    private static IEnumerator InvokeRoutine(Action action, float delay, bool ignoreTimeScale)
    {
        if (ignoreTimeScale)
            yield return new WaitForSecondsRealtime(delay);
        else
            yield return new WaitForSeconds(delay);

        action();
    }
}
