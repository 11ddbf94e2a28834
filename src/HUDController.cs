using Match3Engine;
using UnityEngine.UI;

/// <summary>
/// The match-3 HUD: level number, moves left, and which of its parts are showing (no visible
/// effect here; the state is kept); its exit button leaves the level unfinished.
/// </summary>
public class HUDController : BaseDialog
{
    public Button exitButton;

    public int LevelNum { get; private set; }
    public Match3Type LevelType { get; private set; }
    public int MovesCount { get; private set; }
    public bool IsHUDShown { get; private set; }
    public bool IsAliceShown { get; private set; }
    public bool IsInventoryShown { get; private set; }
    public bool IsBoosterPanelShown { get; private set; }
    public bool IsShufflePopupShown { get; private set; }
    /// <summary>The booster buttons' panel (the settings button shows and hides it).</summary>
    public bool IsBoosterButtonsShown { get; private set; }

    private void Awake()
    {
        exitButton.onClick.AddListener(() => SessionAssistant.logic.Quit());
    }

    /// <summary>
    /// The HUD as a level starts: shown, with the character, no inventory, booster panel or
    /// popup.
    /// </summary>
    public void ResetToInitialState()
    {
        MovesCount = 0;
        IsHUDShown = true;
        IsAliceShown = true;
        IsInventoryShown = false;
        IsBoosterPanelShown = false;
        IsShufflePopupShown = false;
    }

    public void SetLevelNum(int levelNum, Match3Type type)
    {
        LevelNum = levelNum;
        LevelType = type;
    }

    public void SetMovesCount(int movesCount)
    {
        MovesCount = movesCount;
    }

    /// <summary>
    /// Hides the character; animated is how, not whether.
    /// </summary>
    public void HideAlice(bool animated = true)
    {
        IsAliceShown = false;
    }

    public void HideInventory()
    {
        IsInventoryShown = false;
    }

    public void ShowHUD()
    {
        IsHUDShown = true;
    }

    public void HideHUD()
    {
        IsHUDShown = false;
    }

    /// <summary>
    /// Shows the selected-booster panel, or hides it (the default).
    /// </summary>
    public void UpdateSelectedBoosterPanel(bool show = false)
    {
        IsBoosterPanelShown = show;
    }

    public void OnSettingsPressed(bool show)
    {
        IsBoosterButtonsShown = show;
    }

    public void ShowShufflePopup()
    {
        IsShufflePopupShown = true;
    }

    public void HideShufflePopup()
    {
        IsShufflePopupShown = false;
    }
}
