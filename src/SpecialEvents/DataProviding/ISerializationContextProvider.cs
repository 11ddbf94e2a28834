/*
 * Supplies a GameDevWare SerializationContext to callers on request.
 */
using GameDevWare.Serialization;

namespace SpecialEvents.DataProviding
{
	public interface ISerializationContextProvider
	{
		SerializationContext GetContext();
	}
}
