using System;
using System.Reflection;
using GameDevWare.Serialization;

/// <summary>
/// Writes a universal save item's members with its class id under "_c"; data under another class id
/// is not this class and is refused.
/// </summary>
public class SubClassSerializer<T> : ExtendedSaveItemSerializer<T> where T : BaseUniversalSaveItem
{
    private class ClassIdMember : IDataMemberSerializer<T>
    {
        private readonly int _id = typeof(T).GetCustomAttribute<ClassIdentificatorAttribute>().Id;

        public void Deserialize(T obj, IJsonReader reader)
        {
            int id = reader.ReadInt32(false);
            if (id != _id)
                throw JsonSerializationException.UnexpectedMemberName("_c=" + id, "_c=" + _id, reader);
        }

        public void Serialize(T obj, string memberName, IJsonWriter writer)
        {
            writer.WriteMember(memberName);
            writer.WriteNumber(_id);
        }
    }

    public SubClassSerializer()
    {
        AddDataMember("_c", new ClassIdMember());
    }
}
