// Stand-in for the GameDevWare.Serialization JSON library: its TypeSerializer attribute seen from the global namespace (faults.md F6).
using System;

/// <summary>
/// Ten save files write [TypeSerializer] without importing GameDevWare.Serialization; this is the same attribute.
/// </summary>
public class TypeSerializerAttribute : GameDevWare.Serialization.TypeSerializerAttribute
{
    public TypeSerializerAttribute(Type serializerType) : base(serializerType)
    {
    }
}
