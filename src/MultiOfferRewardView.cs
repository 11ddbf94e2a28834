using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single reward slot; its icon is set from outside.
/// </summary>
public class MultiOfferRewardView : MonoBehaviour
{
    [SerializeField] private Image _icon;

    public void SetImage(Sprite sprite)
    {
        _icon.sprite = sprite;
    }

    public void SetActive(bool status)
    {
        gameObject.SetActive(status);
    }
}
