// Stand-in for the GameDevWare.Serialization JSON library: the token writer, handing the text work on to Newtonsoft.Json.
using System;
using System.Globalization;
using System.IO;
using Nj = Newtonsoft.Json;

namespace GameDevWare.Serialization
{
    public interface IJsonWriter
    {
        void WriteMember(string memberName);

        /// <summary>
        /// Writes the value through the context's serializer for valueType (the value's own type when
        /// valueType is null or object); null is written as null.
        /// </summary>
        void WriteValue(object value, Type valueType);

        void WriteNumber(int number);

        void WriteNumber(long number);

        void WriteNumber(double number);

        void WriteString(string value);

        void WriteBoolean(bool value);

        void WriteNull();

        void WriteObjectBegin(int numberOfMembers);

        void WriteObjectEnd();

        void WriteArrayBegin(int numberOfItems);

        void WriteArrayEnd();
    }

    public sealed class JsonStringWriter : IJsonWriter
    {
        private readonly StringWriter _text = new StringWriter(CultureInfo.InvariantCulture);
        private readonly Nj.JsonTextWriter _writer;

        public JsonStringWriter(SerializationContext context)
        {
            _writer = new Nj.JsonTextWriter(_text);
            Context = context ?? new SerializationContext();
        }

        public SerializationContext Context { get; private set; }

        public void WriteMember(string memberName)
        {
            _writer.WritePropertyName(memberName);
        }

        public void WriteValue(object value, Type valueType)
        {
            if (value == null)
            {
                _writer.WriteNull();
                return;
            }
            if (valueType == null || valueType == typeof(object))
                valueType = value.GetType();
            Context.GetSerializerForType(valueType).Serialize(this, value);
        }

        public void WriteNumber(int number)
        {
            _writer.WriteValue(number);
        }

        public void WriteNumber(long number)
        {
            _writer.WriteValue(number);
        }

        public void WriteNumber(double number)
        {
            _writer.WriteValue(number);
        }

        public void WriteString(string value)
        {
            _writer.WriteValue(value);
        }

        public void WriteBoolean(bool value)
        {
            _writer.WriteValue(value);
        }

        public void WriteNull()
        {
            _writer.WriteNull();
        }

        public void WriteObjectBegin(int numberOfMembers)
        {
            _writer.WriteStartObject();
        }

        public void WriteObjectEnd()
        {
            _writer.WriteEndObject();
        }

        public void WriteArrayBegin(int numberOfItems)
        {
            _writer.WriteStartArray();
        }

        public void WriteArrayEnd()
        {
            _writer.WriteEndArray();
        }

        /// <summary>
        /// The JSON text written so far.
        /// </summary>
        public override string ToString()
        {
            _writer.Flush();
            return _text.ToString();
        }
    }
}
