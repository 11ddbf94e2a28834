using System;

namespace TriggerOffers
{
    /// <summary>
    /// A points modifier an event gives to another: the event (by id) that gets it and for how many seconds.
    /// </summary>
    [Serializable]
    public class ModificatorDTO
    {
        public string eventId;
        public int modDuration;
    }
}
