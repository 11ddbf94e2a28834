/*
 * For a JSON null or undefined token, returns null without calling the base deserializer. Any
 * other token is read normally.
 */
using GameDevWare.Serialization;

public class IAPHistoryViewedOfferSerializer : ExtendedSaveItemSerializer<IAPHistoryViewedOffer>
{
	public override object Deserialize(IJsonReader reader)
	{
		if (reader.Token == JsonToken.SignalNull || reader.Token == JsonToken.SignalUndefined)
		{
			return null;
		}
		return base.Deserialize(reader);
	}
}
