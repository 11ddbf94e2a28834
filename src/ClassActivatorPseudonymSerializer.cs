/*
 * Reads a polymorphic object whose first member "_t" names the concrete type, then hands the rest
 * of the object to that type's own serializer. The constructor maps the pseudonyms on every loaded
 * type assignable to the target type. Deserialize tries that map first and falls back to
 * Type.GetType on the raw string. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;

public class ClassActivatorPseudonymSerializer : TypeSerializer
{
	public const string TYPE_MEMBER_NAME = "_t";

	private readonly Type _type;

	private readonly Dictionary<string, Type> _implTypes = new Dictionary<string, Type>();

	public override Type SerializedType
	{
		get
		{
			return _type;
		}
	}

	public ClassActivatorPseudonymSerializer(Type type)
	{
		_type = type;
		
		// Dictionary.Add throws if two classes register the same pseudonym, so names must be
		// unique across all loaded assemblies.
		foreach (var implType in AppDomain.CurrentDomain.GetAssemblies()
			.SelectMany(s => s.GetTypes())
			.Where(p => type.IsAssignableFrom(p)))
		{
			var attrib = implType.GetCustomAttributes(typeof(ClassPseudonymAttribute), false);
			for (int i = 0; i < attrib.Length; i++)
			{
				_implTypes.Add((attrib[i] as ClassPseudonymAttribute).name, implType);
			}
		}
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
		string key = reader.ReadString(false);
		Type type;
		// A pseudonym wins over a type name with the same text; either way the result must still
		// be assignable to the target type.
		if (!_implTypes.TryGetValue(key, out type))
		{
			type = Type.GetType(key);
		}
		if (type == null || !_type.IsAssignableFrom(type))
		{
			throw new InvalidOperationException(string.Format("Type '{0}' is not assignable to '{1}'.", key, _type));
		}
		TypeSerializer serializerForType = reader.Context.GetSerializerForType(type);
		// The resolved type's serializer must implement IDataMembersDeserializer; it continues
		// from the member after "_t" inside the object opened above.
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
