using System;
using UnityEngine;

/// <summary>
/// The content of a tutorial window (GameFUEDialog): stages shown one at a time, each with the mask
/// that highlights its target; an update action can run every frame while a stage needs it.
/// </summary>
public class UIRichFUEObject : MonoBehaviour
{
    [Serializable]
    public class Stage
    {
        public GameObject root;
        public GameObject circleMask;
    }

    public Stage[] stages = new Stage[0];

    protected GameFUEDialog _fueWindow;
    private int _currentStage;
    private Action _updateAction;

    /// <summary>
    /// Content without stages (no art) closes the window at once.
    /// </summary>
    public virtual void OnOpen(GameFUEDialog fueWindow)
    {
        _fueWindow = fueWindow;
        if (stages.Length == 0)
        {
            fueWindow.Close();
            return;
        }
        SwitchStage(0);
    }

    /// <summary>
    /// Shows only the given stage.
    /// </summary>
    public virtual void SwitchStage(int stageIndex)
    {
        _currentStage = stageIndex;
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i].root.SetActive(i == stageIndex);
        }
    }

    /// <summary>
    /// The next stage, or the window closes after the last one.
    /// </summary>
    public void NextStage()
    {
        if (_currentStage + 1 < stages.Length)
        {
            SwitchStage(_currentStage + 1);
        }
        else
        {
            BreakUpdateAction();
            _fueWindow.Close();
        }
    }

    protected Stage GetcurrentStage()
    {
        return stages[_currentStage];
    }

    protected void SetUpdateAction(Action action, bool invokeNow)
    {
        _updateAction = action;
        if (invokeNow)
        {
            action();
        }
    }

    protected void BreakUpdateAction()
    {
        _updateAction = null;
    }

    private void Update()
    {
        _updateAction?.Invoke();
    }
}
