/*
 * Reads a polymorphic object whose first member "_t" holds a type name resolved with Type.GetType.
 * It checks that the type is assignable to the one given to the constructor, then lets that type's
 * serializer read the remaining members before the object is closed. Only reading is supported;
 * Serialize throws.
 */
using System;
using GameDevWare.Serialization;

public class ClassActivatorSerializer : TypeSerializer
{
	public const string TYPE_MEMBER_NAME = "_t";

	private readonly Type _type;

	public override Type SerializedType
	{
		get
		{
			return _type;
		}
	}

	public ClassActivatorSerializer(Type type)
	{
		_type = type;
	}

	public override object Deserialize(IJsonReader reader)
	{
		if (reader == null)
		{
			throw new ArgumentNullException("reader");
		}
		if (reader.Token == JsonToken.Null)
		{
			return null;
		}
		reader.ReadObjectBegin(true);
		if (reader.Token != JsonToken.Member)
		{
			throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Member);
		}
		string memberName = reader.Value.AsString;
		if (!"_t".Equals(memberName))
		{
			throw JsonSerializationException.UnexpectedMemberName(memberName, "_t", reader);
		}
		reader.NextToken();
		string typeName = reader.ReadString(false);
		// Type.GetType returns null for a name it cannot resolve, and that is rejected together
		// with non-assignable types.
		Type type = Type.GetType(typeName);
		if (type == null || !_type.IsAssignableFrom(type))
		{
			throw new InvalidOperationException(string.Format("Type '{0}' is not assignable to '{1}'.", typeName, _type));
		}
		TypeSerializer serializerForType = reader.Context.GetSerializerForType(type);
		IDataMembersDeserializer dataMembersDeserializer = serializerForType as IDataMembersDeserializer;
		object result = dataMembersDeserializer.DeserializeMembers(reader);
		reader.ReadObjectEnd(false);
		return result;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		throw new NotSupportedException();
	}
}
