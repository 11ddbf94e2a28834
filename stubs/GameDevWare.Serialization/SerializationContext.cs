// Stand-in for the GameDevWare.Serialization JSON library: the context that finds a serializer for each type.
using System;
using System.Collections.Generic;

namespace GameDevWare.Serialization
{
    public class SerializationContext
    {
        private readonly Dictionary<Type, TypeSerializer> _serializers = new Dictionary<Type, TypeSerializer>();

        /// <summary>
        /// Resolves an asset by name for members read as assets; throws until one is set.
        /// </summary>
        public Func<string, object> AssetGetter = name =>
        {
            throw new InvalidOperationException("SerializationContext.AssetGetter is not set (asset '" + name + "').");
        };

        /// <summary>
        /// The [TypeSerializer] on the type (or a base class), else on an interface it implements, else a
        /// built-in one: primitives, string, enums (as int), arrays, List, Dictionary, plain objects by
        /// public fields and properties. One instance a type, kept.
        /// </summary>
        public TypeSerializer GetSerializerForType(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            lock (_serializers)
            {
                TypeSerializer serializer;
                if (!_serializers.TryGetValue(type, out serializer))
                {
                    serializer = CreateSerializer(type);
                    _serializers[type] = serializer;
                }
                return serializer;
            }
        }

        private static TypeSerializer CreateSerializer(Type type)
        {
            var attribute = FindAttribute(type);
            if (attribute != null)
            {
                var withType = attribute.SerializerType.GetConstructor(new[] { typeof(Type) });
                if (withType != null)
                    return (TypeSerializer)withType.Invoke(new object[] { type });
                return (TypeSerializer)Activator.CreateInstance(attribute.SerializerType);
            }
            if (type == typeof(object))
                return new AnySerializer();
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
                return new PrimitiveSerializer(type);
            if (type.IsArray)
                return new ListSerializer(type, type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return new ListSerializer(type, type.GetGenericArguments()[0]);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                return new DictionarySerializer(type);
            return new ObjectSerializer(type);
        }

        private static TypeSerializerAttribute FindAttribute(Type type)
        {
            var own = type.GetCustomAttributes(typeof(TypeSerializerAttribute), true);
            if (own.Length > 0)
                return (TypeSerializerAttribute)own[0];
            foreach (var implemented in type.GetInterfaces())
            {
                var attributes = implemented.GetCustomAttributes(typeof(TypeSerializerAttribute), false);
                if (attributes.Length > 0)
                    return (TypeSerializerAttribute)attributes[0];
            }
            return null;
        }
    }
}
