// Stand-in for the GameDevWare.Serialization JSON library: the data member extension points the game implements.
using System;
using System.Reflection;

namespace GameDevWare.Serialization
{
    /// <summary>
    /// Required (no flag) and Optional, Immutable: always written. SkipIfNull: left out at null or default.
    /// SkipAll: never written. Reading takes whatever members are present.
    /// </summary>
    [Flags]
    public enum DataMemberSerializationOptions
    {
        Required = 0,
        SkipIfNull = 1,
        SkipAll = 2,
        Optional = 4,
        Immutable = 8
    }

    /// <summary>
    /// An attribute on a field or property that makes the member serializer for it.
    /// </summary>
    public interface IDataMemberAttribute
    {
        string Name { get; }

        IDataMemberSerializer<T> CreateDataMemberSerializer<T>(PropertyInfo propertyInfo);

        IDataMemberSerializer<T> CreateDataMemberSerializer<T>(FieldInfo fieldInfo);
    }

    /// <summary>
    /// Reads one member's value into obj (the reader stands on the value), or writes it with its name.
    /// </summary>
    public interface IDataMemberSerializer<T>
    {
        void Deserialize(T obj, IJsonReader reader);

        void Serialize(T obj, string memberName, IJsonWriter writer);
    }

    /// <summary>
    /// A serializer that reads the members of an object whose begin (and first members) were read by
    /// another; it stops on the object's end.
    /// </summary>
    public interface IDataMembersDeserializer
    {
        object DeserializeMembers(IJsonReader reader);
    }
}
