/*
 * Reads an offer's coin amount from its data, then either shows it on a reward view made by the
 * provider or adds it to the player's coins.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
    /// <summary>
    /// Coins given with an offer ("_t": "coinsReward", "amount").
    /// </summary>
    [ClassPseudonym("coinsReward")]
    [TypeSerializer(typeof(ExtendedSaveItemSerializer<CoinsReward>))]
    public class CoinsReward : IReward
    {
        [ExtendedDataMember("amount")]
        public int Amount;

        /// <summary>
        /// Construct only shows the amount; coins are added only by Give.
        /// </summary>
        public View Construct(IViewRewardProvider provider)
        {
            ViewReward view = provider.CreateRewardView();
            view.SetAmount(Amount);
            return view;
        }

        public void Give()
        {
            GameManager.Managers.CurrencyGetter.FindForCoins().AddCoins(Amount, true, true);
        }
    }
}
