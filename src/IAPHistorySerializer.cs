/*
 * Runs IAPHistory's own hooks around the base JSON serializer: OnDeserialize after an object is
 * read and OnSerialize before it is written. A null or non-IAPHistory value skips the hook.
 */
using GameDevWare.Serialization;

public class IAPHistorySerializer : ExtendedSaveItemSerializer<IAPHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		IAPHistory iAPHistory = base.Deserialize(reader) as IAPHistory;
		if (iAPHistory != null)
		{
			iAPHistory.OnDeserialize();
		}
		return iAPHistory;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		IAPHistory iAPHistory = value as IAPHistory;
		if (iAPHistory != null)
		{
			iAPHistory.OnSerialize();
		}
		base.Serialize(writer, value);
	}
}
