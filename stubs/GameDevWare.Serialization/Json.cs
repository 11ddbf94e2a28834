// Stand-in for the GameDevWare.Serialization JSON library: its entry points, object to JSON text and back.
using System;

namespace GameDevWare.Serialization
{
    public static class Json
    {
        /// <summary>
        /// Writes the value through the serializer for its own type. A null context means a new default one.
        /// </summary>
        public static string SerializeToString(object value, SerializationContext context = null)
        {
            var writer = new JsonStringWriter(context);
            writer.WriteValue(value, null);
            return writer.ToString();
        }

        public static T Deserialize<T>(string text, SerializationContext context = null)
        {
            return (T)Deserialize(typeof(T), text, context);
        }

        /// <summary>
        /// Reads one JSON value of the text as the type; anything after it is an error.
        /// </summary>
        public static object Deserialize(Type type, string text, SerializationContext context = null)
        {
            var reader = new JsonStringReader(text, context);
            reader.NextToken();
            object value = reader.ReadValue(type, false);
            if (reader.NextToken())
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.EndOfStream);
            return value;
        }
    }
}
