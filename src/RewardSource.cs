using UnityEngine;

/// <summary>
/// What an offer's reward gives (an asset), and the prefab (UiReward) that shows it.
/// </summary>
public abstract class RewardSource : ScriptableObject
{
    public string uiPrefab;

    /// <summary>
    /// Null when the reward has no view.
    /// </summary>
    public GameObject GetUiPrefab()
    {
        return string.IsNullOrEmpty(uiPrefab) ? null : Resources.Load<UiReward>(uiPrefab).gameObject;
    }

    public abstract void Give(int amount);
}
