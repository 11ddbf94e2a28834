using TMPro;

namespace TriggerOffers
{
    /// <summary>
    /// One reward of an offer: its amount.
    /// </summary>
    public class ViewReward : View
    {
        public TMP_Text amountText;

        public void SetAmount(int amount)
        {
            amountText.text = amount.ToString();
        }
    }
}
