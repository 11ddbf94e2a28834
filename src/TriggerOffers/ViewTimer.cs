using TMPro;

namespace TriggerOffers
{
    /// <summary>
    /// The time left as hours:minutes:seconds (hours may pass 24).
    /// </summary>
    public class ViewTimer : View, IViewTimer
    {
        public TMP_Text timeText;

        public void SetSecondsLeft(int seconds)
        {
            timeText.text = string.Format("{0:00}:{1:00}:{2:00}", seconds / Constants.SEC_IN_HOUR, seconds / Constants.SEC_IN_MINUTE % 60, seconds % Constants.SEC_IN_MINUTE);
        }
    }
}
