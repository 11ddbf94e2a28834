/*
 * For null or undefined JSON, returns a new empty SessionsHistory, so callers always get an
 * object. Other tokens go to the base deserializer.
 */
using GameDevWare.Serialization;

public class SessionsHistorySerializer : ExtendedSaveItemSerializer<SessionsHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		if (reader.Token == JsonToken.SignalNull || reader.Token == JsonToken.SignalUndefined)
		{
			return new SessionsHistory();
		}
		return base.Deserialize(reader);
	}
}
