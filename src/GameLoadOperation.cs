using System;

/// <summary>
/// One start-up step run by OperationsLoader: Do starts it, CompleteOperation ends it and calls the
/// completion callback; progress is 0 until done unless the step reports its own.
/// </summary>
public abstract class GameLoadOperation
{
    protected float _currentProgress;
    private Action<GameLoadOperation> _onComplete;

    public bool doAsync { get; protected set; }

    public bool isDone { get; private set; }

    public abstract void Do();

    public virtual float GetProgress()
    {
        return isDone ? 1f : _currentProgress;
    }

    public void OnComplete(Action<GameLoadOperation> onComplete)
    {
        _onComplete = onComplete;
    }

    protected void CompleteOperation()
    {
        isDone = true;
        _currentProgress = 1f;
        if (_onComplete != null)
        {
            _onComplete(this);
        }
    }
}
