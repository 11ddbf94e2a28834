using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// An event that starts by itself, once, the first time it is available, and carries its data (T, the
    /// "data" of its entry). Started, it stays started in the save.
    /// </summary>
    public class TriggerOfferEvent<T> : SpecialEventItem
    {
        [SerializeField]
        private T data;

        public T Data
        {
            get { return data; }
        }

        public override void TryStart()
        {
            if (!IsUserStartEvent() && IsAvailable())
            {
                OnStartEvent();
            }
        }

        protected virtual void OnStartEvent()
        {
            OnUserStartEvent();
        }
    }
}
