/*
 * Handles the booster toggle button: a click flips the booster panel's shown state through the
 * HUD, and cancel refreshes the selected-booster panel. Both play the default click sound.
 */
using Match3Engine;
using UnityEngine;

public class BoostersButton : MonoBehaviour
{
    public UITweenMoveAnimation Tween
    {
        get
        {
            // Searched for again on every access rather than cached.
            return base.GetComponentInParent<UITweenMoveAnimation>();
        }
    }

    public void OnButtonClickAction()
    {
        LevelLoadController.Instance.HUDGetter.OnSettingsPressed(!LevelLoadController.Instance.HUDGetter.IsBoosterButtonsShown);
        AudioManager.Instance.PlayDefaultUISound(AudioClipType.DefaultClick);
    }

    public void OnButtonClickCancel()
    {
        LevelLoadController.Instance.HUDGetter.UpdateSelectedBoosterPanel(true);
        AudioManager.Instance.PlayDefaultUISound(AudioClipType.DefaultClick);
    }
}
