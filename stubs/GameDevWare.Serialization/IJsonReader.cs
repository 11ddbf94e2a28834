// Stand-in for the GameDevWare.Serialization JSON library: the token reader, handing the text work on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Nj = Newtonsoft.Json;

namespace GameDevWare.Serialization
{
    public interface IJsonReader
    {
        SerializationContext Context { get; }

        JsonToken Token { get; }

        JsonValue Value { get; }

        /// <summary>
        /// Moves to the next token; false (and EndOfStream) at the end of the text.
        /// </summary>
        bool NextToken();

        string ReadString(bool nextToken);

        int ReadInt32(bool nextToken);

        void ReadObjectBegin(bool nextToken);

        void ReadObjectEnd(bool nextToken);

        /// <summary>
        /// Reads the value at the current token through the context's serializer for the type.
        /// </summary>
        object ReadValue(Type valueType, bool nextToken);
    }

    /// <summary>
    /// The current token's value: a member name, string, number (long or double) or bool.
    /// </summary>
    public sealed class JsonValue
    {
        internal JsonToken token;
        internal object raw;

        public object Raw
        {
            get { return raw; }
        }

        public string AsString
        {
            get { return raw is bool ? ((bool)raw ? "true" : "false") : Convert.ToString(raw, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The plain type the value reads as; object for null and undefined.
        /// </summary>
        public Type Type
        {
            get
            {
                switch (token)
                {
                    case JsonToken.Member:
                    case JsonToken.StringLiteral: return typeof(string);
                    case JsonToken.Boolean: return typeof(bool);
                    case JsonToken.Number:
                        if (raw is long) return (long)raw >= int.MinValue && (long)raw <= int.MaxValue ? typeof(int) : typeof(long);
                        return typeof(double);
                    case JsonToken.ObjectBegin: return typeof(Dictionary<string, object>);
                    case JsonToken.ArrayBegin: return typeof(List<object>);
                    default: return typeof(object);
                }
            }
        }
    }

    public sealed class JsonStringReader : IJsonReader
    {
        private readonly Nj.JsonTextReader _reader;
        private readonly JsonValue _value = new JsonValue();

        public JsonStringReader(string text, SerializationContext context)
        {
            _reader = new Nj.JsonTextReader(new StringReader(text ?? ""));
            _reader.DateParseHandling = Nj.DateParseHandling.None;
            Context = context ?? new SerializationContext();
        }

        public SerializationContext Context { get; private set; }

        public JsonToken Token
        {
            get { return _value.token; }
        }

        public JsonValue Value
        {
            get { return _value; }
        }

        public string Position
        {
            get { return "line " + _reader.LineNumber + ", position " + _reader.LinePosition; }
        }

        public bool NextToken()
        {
            do
            {
                if (!_reader.Read())
                {
                    _value.token = JsonToken.EndOfStream;
                    _value.raw = null;
                    return false;
                }
            }
            while (_reader.TokenType == Nj.JsonToken.Comment);

            _value.raw = _reader.Value;
            switch (_reader.TokenType)
            {
                case Nj.JsonToken.StartObject: _value.token = JsonToken.ObjectBegin; break;
                case Nj.JsonToken.EndObject: _value.token = JsonToken.ObjectEnd; break;
                case Nj.JsonToken.StartArray: _value.token = JsonToken.ArrayBegin; break;
                case Nj.JsonToken.EndArray: _value.token = JsonToken.ArrayEnd; break;
                case Nj.JsonToken.PropertyName: _value.token = JsonToken.Member; break;
                case Nj.JsonToken.String: _value.token = JsonToken.StringLiteral; break;
                case Nj.JsonToken.Integer:
                case Nj.JsonToken.Float: _value.token = JsonToken.Number; break;
                case Nj.JsonToken.Boolean: _value.token = JsonToken.Boolean; break;
                case Nj.JsonToken.Null: _value.token = JsonToken.Null; break;
                case Nj.JsonToken.Undefined: _value.token = JsonToken.SignalUndefined; break;
                default: throw new JsonSerializationException("Unsupported JSON token " + _reader.TokenType + " at " + Position + ".");
            }
            return true;
        }

        public string ReadString(bool nextToken)
        {
            if (Token != JsonToken.StringLiteral && Token != JsonToken.Null && Token != JsonToken.Number && Token != JsonToken.Boolean)
                throw JsonSerializationException.UnexpectedToken(this, JsonToken.StringLiteral);
            string value = _value.AsString;
            if (nextToken) NextToken();
            return value;
        }

        public int ReadInt32(bool nextToken)
        {
            if (Token != JsonToken.Number && Token != JsonToken.StringLiteral)
                throw JsonSerializationException.UnexpectedToken(this, JsonToken.Number);
            int value = Convert.ToInt32(_value.raw, CultureInfo.InvariantCulture);
            if (nextToken) NextToken();
            return value;
        }

        public void ReadObjectBegin(bool nextToken)
        {
            Expect(JsonToken.ObjectBegin, nextToken);
        }

        public void ReadObjectEnd(bool nextToken)
        {
            Expect(JsonToken.ObjectEnd, nextToken);
        }

        public object ReadValue(Type valueType, bool nextToken)
        {
            object value = Context.GetSerializerForType(valueType).Deserialize(this);
            if (nextToken) NextToken();
            return value;
        }

        private void Expect(JsonToken token, bool nextToken)
        {
            if (Token != token) throw JsonSerializationException.UnexpectedToken(this, token);
            if (nextToken) NextToken();
        }
    }
}
