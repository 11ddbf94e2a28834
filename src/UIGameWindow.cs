using TMPro;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// The garden's main window: the HUD with hearts, stars and coins, the building icons, the speech bubble and the
/// popups added to it.
/// </summary>
public class UIGameWindow : UIBaseWindow
{
    public GameObject hud;
    public GameObject icons;
    public Transform popupsRoot;
    public TMP_Text heartsText;
    public TMP_Text starsText;
    public TMP_Text coinsText;
    public UIDialogueBubble dialogueBubble;
    public UIBuildingIconsContainer iconsContainer;

    public void ShowHUD()
    {
        hud.SetActive(true);
    }

    /// <summary>
    /// Nothing animates here, so every mode hides at once.
    /// </summary>
    public void HideHUD(UIAnimationMode mode = UIAnimationMode.Default)
    {
        hud.SetActive(false);
    }

    public void OpenJournal()
    {
        ManagerLocator.Get<IDialogManager>().Open<JournalDialog>("JournalDialog");
    }

    /// <summary>
    /// Opens the wardrobe at the category, showing the item.
    /// </summary>
    public void OpenWardrobe(string category, string itemId)
    {
        ManagerLocator.Get<IDialogManager>().Open<WardrobeDialog>("WardrobeDialog", null, category, itemId);
    }

    public void ShowHideIcons(bool show)
    {
        icons.SetActive(show);
    }

    /// <summary>
    /// Shows the current hearts, stars and coins.
    /// </summary>
    public void UpdateElements()
    {
        heartsText.text = GameController.Instance.GetHearts().ToString();
        starsText.text = GameController.Instance.GetStars().ToString();
        coinsText.text = StorageController.Instance.Progress.Coins.ToString();
    }

    public override void ReceiveUIEvents(UIEventsArgs args)
    {
        if (args.eventType == UIEventType.ProgressLoaded || args.eventType == UIEventType.HeartsUpdated)
        {
            UpdateElements();
        }
    }

    /// <summary>
    /// Adds a popup window under this one, known to UIMainController by the prefab's name.
    /// </summary>
    public void AddChildPopupByPrefab(UIBaseWindow prefab, bool show)
    {
        UIBaseWindow popup = Instantiate(prefab, popupsRoot);
        popup.gameObject.SetActive(show);
        UIMainController.Instance.AddWindow(popup, prefab.name);
    }
}
