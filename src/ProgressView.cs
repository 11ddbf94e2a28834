/*
 * Shows offer progress as a list of steps, each a group of GameObjects switched together.
 * UpdateProgress(n) turns on the steps whose index is below n, so with 4 steps and n = 2, steps 0
 * and 1 are on and steps 2 and 3 are off.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct MultiOffersProgressUI
{
    [SerializeField] private List<GameObject> gameObjects;

    public void SetActive(bool status)
    {
        gameObjects.ForEach(x => x.SetActive(status));
    }
}

public class ProgressView : MonoBehaviour
{
    [SerializeField] private List<MultiOffersProgressUI> _progressSteps;

    public void UpdateProgress(int completed)
    {
        for (var i = 0; i < _progressSteps.Count; i++)
        {
            _progressSteps[i].SetActive(completed > i);
        }
    }
    
    [Header("Test")]
    [SerializeField]
    private int t_currentStep; 
    /// <summary>
    /// Editor context-menu entry that applies t_currentStep for testing.
    /// </summary>
    [ContextMenu("Update Progress")]
    public void UpdateProgressContexMenu()
    {
        UpdateProgress(t_currentStep);
    }
}
