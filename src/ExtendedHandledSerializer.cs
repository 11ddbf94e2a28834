/*
 * Runs T's OnDeserialize hook after ExtendedSaveItemSerializer has filled the object, on both the
 * whole-object path and the members-only path.
 */
using GameDevWare.Serialization;

public class ExtendedHandledSerializer<T> : ExtendedSaveItemSerializer<T> where T : IDeserializeHandler, new()
{
    public override object Deserialize(IJsonReader reader)
    {
        object result = base.Deserialize(reader);
		((T)result).OnDeserialize();
        return result;
    }

	public override object DeserializeMembers(IJsonReader reader)
	{
		object result = base.DeserializeMembers(reader);
		((T)result).OnDeserialize();
		return result;
	}
}
