/*
 * Runs an array of GameLoadOperation steps, reports their average progress each frame and, once
 * every step is done, calls the completion callback with true and destroys itself. LoadAsync waits
 * for Unity's Caching to be ready and then walks the array in order. Steps with doAsync are
 * started and the walk continues; the first pending synchronous step is started with
 * OnOperationComplete attached, and the walk stops until that step finishes and the walk restarts.
 * The object survives scene loads, so a step may replace the scene. Abort stops the walk, reports
 * false and destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;

public class OperationsLoader : MonoBehaviour
{
    private bool _isDone;
    private GameLoadOperation[] _operations;
    Action<bool> _onComplete;
    Action<float> _onProgress;

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    private void Update()
    {
        if (!_isDone)
        {
            InvokeExtension.InvokeNullable(_onProgress, GetProgress(_operations));
        }
        // LoadAsync must be called before this object's first Update: a null _operations counts as
        // all completed and would destroy the object at once.
        if (IsAllOperationsCompleted(_operations))
        {
            OnAllOperationsCompleted();
        }
    }

    public void LoadAsync(GameLoadOperation[] operations, Action<float> onProgress = null, Action<bool> onDone = null)
    {
        _operations = operations;
        _onComplete = onDone;
        _onProgress = onProgress;
        _isDone = false;

        StartCoroutine(LoadAsyncRoutine(operations));
    }

    IEnumerator LoadAsyncRoutine(GameLoadOperation[] operations)
    {
        while (!Caching.ready)
        {
            yield return null;
        }
        yield return DoNextOperation();
    }


    private IEnumerator DoNextOperation()
    {
        yield return null; // marking stack - for crash exceptions analysis
        for (var i = 0; i < _operations.Length; i++)
        {
            var currentOperation = _operations[i];
            // Steps that are already done are skipped, because each completion restarts the walk
            // from index 0.
            if (currentOperation.isDone)
            {
                continue;
            }

            if (!currentOperation.doAsync)
            {
                Debug.Log(string.Format("DoOperation {0}, timeFromStart: {1}", currentOperation.GetType().ToString(), Time.realtimeSinceStartup));

                currentOperation.OnComplete(OnOperationComplete);
                currentOperation.Do();
                // Breaking here makes later steps wait for this step's completion callback.
                break;
            }

            Debug.Log(string.Format("DoOperation {0}, timeFromStart: {1}", currentOperation.GetType().ToString(), Time.realtimeSinceStartup));
            currentOperation.Do();
        }
    }

    private void OnOperationComplete(GameLoadOperation operation)
    {
        // After Abort, a late completion callback must not restart the walk on a loader being
        // destroyed.
        if (_isAborted)
        {
            return;
        }

        if(!IsAllOperationsCompleted(_operations))
        {
            StartCoroutine(DoNextOperation());
        }
    }

    private bool IsAllOperationsCompleted(GameLoadOperation[] operations)
    {
        if (operations != null)
        {
            for (var i = 0; i < operations.Length; i++)
            {
                if (!operations[i].isDone)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void OnAllOperationsCompleted()
    {
        // Clearing _operations and setting _isDone stops further progress reports.
        _operations = null;
        _isDone = true;
        if (_onComplete != null)
        {
            _onComplete(true);
            _onComplete = null;
        }
        Destroy(gameObject);
    }

    public float GetProgress(GameLoadOperation[] operations)
    {
        if (operations != null)
        {
            var totalProgress = 0f;
            var operationProgress = 0f;
            for (var i = 0; i < operations.Length; i++)
            {
                // A NaN progress adds nothing but still counts in the divisor, so progress values
                // of 1, 0.5 and NaN average to 0.5.
                operationProgress = operations[i].GetProgress();
                if (!float.IsNaN(operationProgress))
                    totalProgress += operationProgress;
            }
            return totalProgress / operations.Length;
        }

        // With no array, as after completion, the loader reports full progress.
        return 1;
    }

    private bool _isAborted;

    public void Abort()
    {
        _isAborted = true;
        StopAllCoroutines();
        if (_onComplete != null)
        {
            _onComplete(false);
            _onComplete = null;
        }
        Destroy(gameObject);
    }
}
