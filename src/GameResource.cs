/*
 * A serialized currency amount: the currency id is stored under key "i" as an int, and the amount
 * under "a".
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<GameResource>))]
public class GameResource
{
	[ExtendedDataMember("i", typeof(int))]
	public CrossCurrency Id { get; private set; }

	[ExtendedDataMember("a", null, DataMemberSerializationOptions.Immutable)]
	public int Amount { get; set; }

	public GameResource()
	{
	}

	public GameResource(CrossCurrency type)
	{
		Id = type;
	}
}
