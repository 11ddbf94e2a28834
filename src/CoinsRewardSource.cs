/// <summary>
/// Gives coins.
/// </summary>
public class CoinsRewardSource : RewardSource
{
    public override void Give(int amount)
    {
        // The coins go into the progress save, which is written at once.
        GameManager.Managers.CurrencyGetter.FindForCoins().AddCoins(amount, false, true);
    }
}
