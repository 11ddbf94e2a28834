/*
 * For null or undefined JSON, returns a new empty InvitationHistory, so callers get an object.
 * Otherwise the base result is cast, which gives null if it is another type.
 */
using GameDevWare.Serialization;

public class InvitationHistorySerializer : ExtendedSaveItemSerializer<InvitationHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		if (reader.Token == JsonToken.SignalNull || reader.Token == JsonToken.SignalUndefined)
		{
			return new InvitationHistory();
		}
		return base.Deserialize(reader) as InvitationHistory;
	}
}
