using System;
using System.Collections.Generic;
using System.Reflection;
using GameDevWare.Serialization;

/// <summary>
/// Writes and reads a save item as a JSON object of the members that carry an IDataMemberAttribute
/// (ExtendedDataMember, AssetInject), plus those a subclass adds with AddDataMember under a fixed key;
/// a later member with the same key replaces the earlier one. Each member serializer decides what is
/// left out (defaults, see Serializer.cs); a key missing from the text leaves the member as the new
/// object has it, and keys no member knows are skipped.
/// </summary>
public class ExtendedSaveItemSerializer<T> : TypeSerializer, IDataMembersDeserializer
{
    private readonly Dictionary<string, IDataMemberSerializer<T>> _members = new Dictionary<string, IDataMemberSerializer<T>>();

    public ExtendedSaveItemSerializer()
    {
        const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type type = typeof(T); type != null && type != typeof(object); type = type.BaseType)
        {
            foreach (PropertyInfo propertyInfo in type.GetProperties(flags))
            {
                foreach (IDataMemberAttribute attribute in propertyInfo.GetCustomAttributes(typeof(IDataMemberAttribute), true))
                {
                    AddDataMember(attribute.Name, attribute.CreateDataMemberSerializer<T>(propertyInfo));
                }
            }
            foreach (FieldInfo fieldInfo in type.GetFields(flags))
            {
                foreach (IDataMemberAttribute attribute in fieldInfo.GetCustomAttributes(typeof(IDataMemberAttribute), true))
                {
                    AddDataMember(attribute.Name, attribute.CreateDataMemberSerializer<T>(fieldInfo));
                }
            }
        }
    }

    public override Type SerializedType
    {
        get { return typeof(T); }
    }

    public void AddDataMember(string name, IDataMemberSerializer<T> memberSerializer)
    {
        _members[name] = memberSerializer;
    }

    /// <summary>
    /// A JSON null reads as null. Does not go through DeserializeMembers, so a subclass hook on both runs once.
    /// </summary>
    public override object Deserialize(IJsonReader reader)
    {
        if (reader == null) throw new ArgumentNullException("reader");
        if (reader.Token == JsonToken.Null)
        {
            return null;
        }
        reader.ReadObjectBegin(false);
        return ReadMembers(reader);
    }

    /// <summary>
    /// Reads the members after the current token (the object's begin or a member already read, such as
    /// "_t") up to the object's end, where the reader stays.
    /// </summary>
    public virtual object DeserializeMembers(IJsonReader reader)
    {
        if (reader == null) throw new ArgumentNullException("reader");
        return ReadMembers(reader);
    }

    public override void Serialize(IJsonWriter writer, object value)
    {
        if (writer == null) throw new ArgumentNullException("writer");
        if (value == null)
        {
            writer.WriteNull();
            return;
        }
        writer.WriteObjectBegin(_members.Count);
        foreach (KeyValuePair<string, IDataMemberSerializer<T>> member in _members)
        {
            member.Value.Serialize((T)value, member.Key, writer);
        }
        writer.WriteObjectEnd();
    }

    private object ReadMembers(IJsonReader reader)
    {
        T obj = (T)Activator.CreateInstance(typeof(T), true);
        while (reader.NextToken() && reader.Token == JsonToken.Member)
        {
            string name = reader.Value.AsString;
            reader.NextToken();
            IDataMemberSerializer<T> member;
            if (_members.TryGetValue(name, out member))
                member.Deserialize(obj, reader);
            else
                reader.ReadValue(typeof(object), false);
        }
        reader.ReadObjectEnd(false);
        return obj;
    }
}
