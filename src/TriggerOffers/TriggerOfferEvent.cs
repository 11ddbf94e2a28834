using GameDevWare.Serialization;

namespace TriggerOffers
{
    /// <summary>
    /// A special event that carries an offer: its data (T) is read from the event's "data".
    /// </summary>
    public class TriggerOfferEvent<T> : SpecialEventItem
    {
        public T Data { get; private set; }

        public override void ReadData(string data)
        {
            Data = data == null ? default(T) : Json.Deserialize<T>(data);
        }
    }
}
