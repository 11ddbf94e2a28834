using System.Collections.Generic;
using Assets.Scripts.Core;

/// <summary>
/// Boosters: counts and unlimited-use times kept in the save (SavesData's GameResourcesBlock), and the
/// boosters the player has picked for the next match-3 level.
/// </summary>
public class GameResourcesController : BaseGameUnit
{
    private readonly HashSet<BoosterType> _selected = new HashSet<BoosterType>();
    private readonly HashSet<BoosterType> _selectedInfinity = new HashSet<BoosterType>();

    private static SavesData Saves
    {
        get { return StorageController.Instance.SavesData; }
    }

    public override void OnGameReset()
    {
        ClearSelectedBoosters();
    }

    /// <summary>
    /// Pays amount times the booster's coin price and tells the booster listeners; false, with
    /// nothing changed, when the coins are short.
    /// </summary>
    public bool TryBuyBoosters(BoosterType type, int amount)
    {
        ProgressData progress = StorageController.Instance.Progress;
        int price = ResourceManager.GetGameSettings().GetBoosterPrice(type) * amount;
        if (progress.Coins < price)
            return false;

        progress.Coins -= price;
        AddBooster(type, amount);
        EventManager.Instance.Call<IBoostersEventHandler>(x => x.OnBuyBooster(price));
        return true;
    }

    public void AddBooster(BoosterType type, int amount)
    {
        Saves.AddBooster(type, amount);
        StorageController.Instance.SaveAll();
    }

    /// <summary>
    /// A booster used in a level is told to the booster listeners (the level analytics).
    /// </summary>
    public bool UseBooster(BoosterType type)
    {
        bool used = Saves.UseBooster(type);
        if (used)
        {
            StorageController.Instance.SaveAll();
            if (GameManager.Match3Module.IsActive)
                EventManager.Instance.Call<IBoostersEventHandler>(x => x.OnUseBooster(type));
        }
        return used;
    }

    public int GetBoosterCount(BoosterType type)
    {
        return Saves.GetBoosterCount(type);
    }

    public bool IsAnyBoosterExists()
    {
        return Saves.IsAnyBoosterExists();
    }

    /// <summary>
    /// A booster stays locked until the player reaches its unlock level in GameSettings.
    /// </summary>
    public bool IsBoosterLocked(BoosterType type)
    {
        return StorageController.Instance.Progress.Match3Level < ResourceManager.GetGameSettings().GetBoosterUnlockLevel(type);
    }

    public void ClearSelectedBoosters()
    {
        _selected.Clear();
        _selectedInfinity.Clear();
    }

    public void SelectBooster(BoosterType type)
    {
        _selected.Add(type);
    }

    public void DeselectBooster(BoosterType type)
    {
        _selected.Remove(type);
    }

    public bool IsBoosterSelected(BoosterType type)
    {
        return _selected.Contains(type);
    }

    public void SelectInfinityBooster(BoosterType type)
    {
        _selectedInfinity.Add(type);
    }

    public void DeselectInfinityBooster(BoosterType type)
    {
        _selectedInfinity.Remove(type);
    }

    public bool IsInfinityBoosterSelected(BoosterType type)
    {
        return _selectedInfinity.Contains(type);
    }

    /// <summary>
    /// Seconds of unlimited use left; 0 or less when there is none.
    /// </summary>
    public int GetTimeInfinityBooster(BoosterType type)
    {
        return Saves.GetTimeInfinityBooster(type);
    }

    /// <summary>
    /// Unlimited use for time seconds from now, replacing any earlier end.
    /// </summary>
    public void SetInfinityBooster(BoosterType type, int time)
    {
        Saves.SetInfinityBooster(type, time);
        StorageController.Instance.SaveAll();
    }
}
