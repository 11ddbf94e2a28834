// Stand-in for the GameDevWare.Serialization JSON library: the error for JSON that does not fit the type read.
using System;

namespace GameDevWare.Serialization
{
    public class JsonSerializationException : Exception
    {
        public JsonSerializationException(string message) : base(message)
        {
        }

        public static JsonSerializationException UnexpectedToken(IJsonReader reader, params JsonToken[] expected)
        {
            return new JsonSerializationException(string.Format("Unexpected token '{0}' ({1}), expected '{2}'{3}.",
                reader.Token, reader.Value.AsString, string.Join("' or '", expected), Where(reader)));
        }

        public static JsonSerializationException UnexpectedMemberName(string memberName, string expected, IJsonReader reader)
        {
            return new JsonSerializationException(string.Format("Unexpected member '{0}', expected '{1}'{2}.",
                memberName, expected, Where(reader)));
        }

        private static string Where(IJsonReader reader)
        {
            var stringReader = reader as JsonStringReader;
            return stringReader == null ? "" : " at " + stringReader.Position;
        }
    }
}
