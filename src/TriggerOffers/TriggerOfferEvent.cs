using GameDevWare.Serialization;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace TriggerOffers
{
    /// <summary>
    /// A special event that carries an offer: its data (T), as the server sends it, is the event's "data"
    /// (shipped with it), read through the game's serializer when first asked for, or given by ReadData.
    /// </summary>
    public class TriggerOfferEvent<T> : SpecialEventItem
    {
        [SerializeField] private JToken data;

        private T _data;
        private bool _read;

        public T Data
        {
            get
            {
                if (!_read)
                {
                    ReadData(data?.ToString());
                }
                return _data;
            }
        }

        public void ReadData(string text)
        {
            _data = text == null ? default(T) : Json.Deserialize<T>(text);
            _read = true;
        }
    }
}
