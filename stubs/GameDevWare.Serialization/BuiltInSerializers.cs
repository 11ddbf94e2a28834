// Stand-in for the GameDevWare.Serialization JSON library: its built-in serializers for plain types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace GameDevWare.Serialization
{
    internal static class Tokens
    {
        public static bool IsNull(IJsonReader reader)
        {
            return reader.Token == JsonToken.Null || reader.Token == JsonToken.SignalUndefined;
        }
    }

    /// <summary>
    /// Any JSON value, read as its plain type (JsonValue.Type). Writers route other values by their own type, so only a bare object comes here: {}.
    /// </summary>
    internal sealed class AnySerializer : TypeSerializer
    {
        public override Type SerializedType
        {
            get { return typeof(object); }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (Tokens.IsNull(reader)) return null;
            if (reader.Value.Type == typeof(object) || reader.Token == JsonToken.Member)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.ObjectBegin, JsonToken.ArrayBegin, JsonToken.Number, JsonToken.StringLiteral);
            return reader.ReadValue(reader.Value.Type, false);
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            writer.WriteObjectBegin(0);
            writer.WriteObjectEnd();
        }
    }

    /// <summary>
    /// Numbers, bool, string, char and enums; enums are written as their int value and read from an int or a name.
    /// </summary>
    internal sealed class PrimitiveSerializer : TypeSerializer
    {
        private readonly Type _type;

        public PrimitiveSerializer(Type type)
        {
            _type = type;
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (Tokens.IsNull(reader)) return null;
            if (reader.Token != JsonToken.Number && reader.Token != JsonToken.StringLiteral && reader.Token != JsonToken.Boolean)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Number, JsonToken.StringLiteral, JsonToken.Boolean);
            if (_type == typeof(string) || _type == typeof(char) && reader.Token == JsonToken.StringLiteral)
                return Convert.ChangeType(reader.ReadString(false), _type, CultureInfo.InvariantCulture);
            if (_type.IsEnum)
                return reader.Token == JsonToken.StringLiteral ? Enum.Parse(_type, reader.ReadString(false), true)
                    : Enum.ToObject(_type, Convert.ToInt64(reader.Value.Raw, CultureInfo.InvariantCulture));
            return Convert.ChangeType(reader.Value.Raw, _type, CultureInfo.InvariantCulture);
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            if (value is Enum)
                writer.WriteNumber(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            else if (value is string || value is char)
                writer.WriteString(value.ToString());
            else if (value is bool)
                writer.WriteBoolean((bool)value);
            else if (value is float)
                writer.WriteNumber(double.Parse(((float)value).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            else if (value is double || value is decimal)
                writer.WriteNumber(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            else
                writer.WriteNumber(Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Arrays and List&lt;T&gt; as JSON arrays.
    /// </summary>
    internal sealed class ListSerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly Type _itemType;

        public ListSerializer(Type type, Type itemType)
        {
            _type = type;
            _itemType = itemType;
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (Tokens.IsNull(reader)) return null;
            if (reader.Token != JsonToken.ArrayBegin)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.ArrayBegin);
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(_itemType));
            while (reader.NextToken() && reader.Token != JsonToken.ArrayEnd)
                list.Add(reader.ReadValue(_itemType, false));
            if (!_type.IsArray)
                return list;
            var array = Array.CreateInstance(_itemType, list.Count);
            list.CopyTo(array, 0);
            return array;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            var items = (IList)value;
            writer.WriteArrayBegin(items.Count);
            foreach (var item in items)
                writer.WriteValue(item, _itemType);
            writer.WriteArrayEnd();
        }
    }

    /// <summary>
    /// Dictionary&lt;K, V&gt; as a JSON object; keys are strings, numbers or enums (written as their int value).
    /// </summary>
    internal sealed class DictionarySerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly Type _keyType;
        private readonly Type _valueType;

        public DictionarySerializer(Type type)
        {
            _type = type;
            _keyType = type.GetGenericArguments()[0];
            _valueType = type.GetGenericArguments()[1];
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (Tokens.IsNull(reader)) return null;
            reader.ReadObjectBegin(false);
            var dictionary = (IDictionary)Activator.CreateInstance(_type);
            while (reader.NextToken() && reader.Token == JsonToken.Member)
            {
                string name = reader.Value.AsString;
                object key = _keyType.IsEnum ? Enum.Parse(_keyType, name, true) : Convert.ChangeType(name, _keyType, CultureInfo.InvariantCulture);
                reader.NextToken();
                dictionary[key] = reader.ReadValue(_valueType, false);
            }
            reader.ReadObjectEnd(false);
            return dictionary;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            var dictionary = (IDictionary)value;
            writer.WriteObjectBegin(dictionary.Count);
            foreach (DictionaryEntry entry in dictionary)
            {
                writer.WriteMember(entry.Key is Enum ? Convert.ToInt64(entry.Key).ToString(CultureInfo.InvariantCulture)
                    : Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                writer.WriteValue(entry.Value, _valueType);
            }
            writer.WriteObjectEnd();
        }
    }

    /// <summary>
    /// A plain class or struct as a JSON object of its public instance fields and read-write properties;
    /// unknown members are skipped.
    /// </summary>
    internal sealed class ObjectSerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly Dictionary<string, MemberInfo> _members = new Dictionary<string, MemberInfo>();

        public ObjectSerializer(Type type)
        {
            _type = type;
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                _members[field.Name] = field;
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    _members[property.Name] = property;
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (Tokens.IsNull(reader)) return null;
            reader.ReadObjectBegin(false);
            object obj = Activator.CreateInstance(_type, true);
            while (reader.NextToken() && reader.Token == JsonToken.Member)
            {
                MemberInfo member;
                _members.TryGetValue(reader.Value.AsString, out member);
                reader.NextToken();
                object value = reader.ReadValue(member == null ? typeof(object) : TypeOf(member), false);
                if (member is FieldInfo)
                    ((FieldInfo)member).SetValue(obj, value);
                else if (member != null)
                    ((PropertyInfo)member).SetValue(obj, value, null);
            }
            reader.ReadObjectEnd(false);
            return obj;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            writer.WriteObjectBegin(_members.Count);
            foreach (var member in _members)
            {
                writer.WriteMember(member.Key);
                var field = member.Value as FieldInfo;
                writer.WriteValue(field != null ? field.GetValue(value) : ((PropertyInfo)member.Value).GetValue(value, null), TypeOf(member.Value));
            }
            writer.WriteObjectEnd();
        }

        private static Type TypeOf(MemberInfo member)
        {
            var field = member as FieldInfo;
            return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
        }
    }
}
