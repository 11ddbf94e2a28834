/*
 * Runs AdsHistory's own hooks around the base JSON serializer: OnDeserialize after an object is
 * read and OnSerialize before it is written. A null or non-AdsHistory value skips the hook.
 */
using GameDevWare.Serialization;

public class AdsHistorySerializer : ExtendedSaveItemSerializer<AdsHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		AdsHistory block = base.Deserialize(reader) as AdsHistory;
		if (block != null)
		{
			block.OnDeserialize();
		}
		return block;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		AdsHistory block = value as AdsHistory;
		if (block != null)
		{
			block.OnSerialize();
		}
		base.Serialize(writer, value);
	}
}
