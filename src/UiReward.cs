using TMPro;
using UnityEngine;

/// <summary>
/// A reward's picture with its amount.
/// </summary>
public class UiReward : MonoBehaviour
{
    [SerializeField] private TMP_Text _amountText;

    public void SetReward(int amount)
    {
        _amountText.text = amount.ToString();
    }
}
