// Stand-in for the GameDevWare.Serialization JSON library: the per-type serializer base and the attribute that picks one.
using System;

namespace GameDevWare.Serialization
{
    /// <summary>
    /// Reads a value starting at the reader's current token and leaves the reader on the value's last
    /// token; writes one whole value.
    /// </summary>
    public abstract class TypeSerializer
    {
        public abstract Type SerializedType { get; }

        public abstract object Deserialize(IJsonReader reader);

        public abstract void Serialize(IJsonWriter writer, object value);
    }

    /// <summary>
    /// Names the serializer of a class, struct or interface. A serializer with a (Type) constructor gets
    /// the type asked for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = true)]
    public class TypeSerializerAttribute : Attribute
    {
        public readonly Type SerializerType;

        public TypeSerializerAttribute(Type serializerType)
        {
            SerializerType = serializerType;
        }
    }
}
