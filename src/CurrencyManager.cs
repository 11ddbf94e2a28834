using Assets.Scripts.Core;

/// <summary>
/// The player's currencies, kept in the progress save.
/// </summary>
public class CurrencyManager
{
    /// <summary>
    /// The coins purse.
    /// </summary>
    public class Coins
    {
        /// <summary>
        /// Adds coins (a negative amount spends) and tells the open windows; save writes the saves at once.
        /// Nothing flies on screen here.
        /// </summary>
        public void AddCoins(int amount, bool showAnimation, bool save)
        {
            StorageController.Instance.Progress.Coins += amount;
            if (UIMainController.HasInstance)
            {
                UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.CoinsUpdated, NewValue = StorageController.Instance.Progress.Coins });
            }
            if (save)
            {
                StorageController.Instance.SaveAll();
            }
        }
    }

    private readonly Coins _coins = new Coins();

    public Coins FindForCoins()
    {
        return _coins;
    }

    /// <summary>
    /// The amount held; coins are the only currency.
    /// </summary>
    public int GetCurrency(CrossCurrency currency)
    {
        return StorageController.Instance.Progress.Coins;
    }
}
