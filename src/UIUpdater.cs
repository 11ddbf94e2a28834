using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Calls an action now and then every interval (real seconds, one by default) until stopped; one
/// action at a time.
/// </summary>
public class UIUpdater : MonoBehaviour
{
    private Coroutine _routine;

    public void StartUpdater(Action action, float interval = 1f)
    {
        StopUpdater();
        _routine = StartCoroutine(UpdateRoutine(action, interval));
    }

    public void StopUpdater()
    {
        if (_routine != null)
        {
            StopCoroutine(_routine);
            _routine = null;
        }
    }

    private IEnumerator UpdateRoutine(Action action, float interval)
    {
        while (true)
        {
            action();
            yield return new WaitForSecondsRealtime(interval);
        }
    }
}
