using System;

namespace Assets.Scripts.Data.SimpleData.Other.Special_Events
{
    /// <summary>
    /// An event's points multiplier, active until EndTime (Unix seconds); each activation adds its
    /// time to what is left.
    /// </summary>
    [Serializable]
    public class Modificator
    {
        public int multiplier = 2;
        public int EndTime;

        public bool IsModificatorActive()
        {
            return DateTimeUtils.GetCurrentTime() < EndTime;
        }

        public void Activate(int seconds)
        {
            EndTime = Math.Max(EndTime, DateTimeUtils.GetCurrentTime()) + seconds;
        }

        public int Apply(int points)
        {
            return IsModificatorActive() ? points * multiplier : points;
        }
    }
}
