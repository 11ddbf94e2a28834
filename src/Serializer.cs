/*
 * Extends the GameDevWare JSON serializer with member attributes and per-member serializers. An
 * attribute that implements IDataMemberAttribute builds a serializer for a reflected property or
 * field by wrapping its getter and setter in delegates. DataMemberSerializer then writes a member
 * only when IgnoreSerialization returns false, and it reads values through the type serializer
 * that the reader's context supplies. Subclasses change what is skipped and how values are
 * written: ExtendedDataMember skips defaults and can convert types, the Int and Bool variants skip
 * zero and false, and AssetInject resolves a string name to an asset on read only.
 */
using System;
using GameDevWare.Serialization;
using UnityEngine;

public class AssetInjectAttribute : Attribute, IDataMemberAttribute
{
    public readonly string name;

    public AssetInjectAttribute(string pName)
    {
        name = pName;
    }

    public string Name
    {
        get { return name; }
    }

    /// <summary>
    /// Both overloads give the serializer only a setter, because this member is read from JSON but
    /// never written.
    /// </summary>
    public IDataMemberSerializer<T> CreateDataMemberSerializer<T>(
        System.Reflection.PropertyInfo propertyInfo)
    {
        return new AssetInjectDataMemberSerializer<T>((x, y) =>
            propertyInfo.SetValue(x, y, null)
        );
    }

    public IDataMemberSerializer<T> CreateDataMemberSerializer<T>(System.Reflection.FieldInfo fieldInfo)
    {
        return new AssetInjectDataMemberSerializer<T>((x, y) =>
            fieldInfo.SetValue(x, y)
        );
    }
}

public class AssetInjectDataMemberSerializer<T> : IDataMemberSerializer<T>
{
    private Action<T, object> _setter;

    public AssetInjectDataMemberSerializer(Action<T, object> setter)
    {
        _setter = setter;
    }

    public void Deserialize(T obj, IJsonReader reader)
    {
        if (reader == null) throw new ArgumentNullException("reader");

        object value = null;
        // A JSON null sets the member to null; any other token must be a string that names the
        // asset.
        if (reader.Token != JsonToken.Null)
        {
            if (reader.Token != JsonToken.StringLiteral)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.StringLiteral);

            string name = reader.ReadString(false);

            // The asset comes from the AssetGetter delegate on the reader's context; this class
            // does no loading of its own.
            value = reader.Context.AssetGetter(name);
        }

        _setter(obj, value);
    }

    public bool IgnoreSerialization(T obj)
    {
        // Writing is unsupported here: both write-side members throw, so an object with this
        // attribute cannot be serialized through it.
        throw new NotSupportedException();
    }

    public void Serialize(T obj, string memberName, IJsonWriter writer)
    {
        throw new NotSupportedException();
    }
}

public class BoolExtDataMemberAttribute : Attribute
{
    public readonly string name;

    public BoolExtDataMemberAttribute(string pName)
    {
        name = pName;
    }
}

public class BoolExtDataMemberSerializer<T> : DataMemberSerializer<T>
{
    private Func<T, bool> _boolGetter;

    public BoolExtDataMemberSerializer(Func<T, bool> getter, Action<T, object> setter)
        : base(null, setter, typeof(bool))
    {
        _boolGetter = getter;
    }

    public override bool IgnoreSerialization(T obj)
    {
        // A false value is left out of the output entirely.
        return !_boolGetter(obj);
    }

    protected override void WriteValue(T obj, IJsonWriter writer)
    {
        var val = _boolGetter(obj);
        writer.WriteBoolean(val);
    }
}

public class DataMemberSerializer<T> : IDataMemberSerializer<T>
{
    protected Func<T, object> _getter;
    protected Action<T, object> _setter;
    protected Type _serializeType;
    protected Type _deserializeType;

    public DataMemberSerializer(Func<T, object> getter, Action<T, object> setter, Type type)
    {
        _getter = getter;
        _setter = setter;
        _serializeType = type;
        _deserializeType = type;
    }

    public void Deserialize(T obj, IJsonReader reader)
    {
        if (reader == null) throw new ArgumentNullException("reader");

        Type targetType = _deserializeType;
        // For members declared as object, the target type comes from the current JSON value
        // instead.
        if (targetType == typeof(object))
            targetType = reader.Value.Type;

        object value = null;
        if (reader.Token != JsonToken.Null)
        {
            // Reading goes through the serializer that the context registers for the target type.
            var typeSerializer = reader.Context.GetSerializerForType(targetType);
            value = typeSerializer.Deserialize(reader);
        }
        
        _setter(obj, value);
    }

    public void Serialize(T obj, string memberName, IJsonWriter writer)
    {
        if (writer == null) throw new ArgumentNullException("writer");

        // This is checked before WriteMember, so a skipped member leaves no key behind.
        if (IgnoreSerialization(obj))
        {
            return;
        }

        writer.WriteMember(memberName);
        WriteValue(obj, writer);
    }

    protected virtual void WriteValue(T obj, IJsonWriter writer)
    {
        object val = _getter(obj);
        // Writes using the deserialize type, which subclasses may set to differ from the serialize
        // type.
        writer.WriteValue(val, _deserializeType);
    }

    public virtual bool IgnoreSerialization(T obj)
    {
        return false;
    }
}

public class EnumExtDataMemberSerializer<T>
    : IntExtDataMemberSerializer<T>
{
    public EnumExtDataMemberSerializer(Func<T, int> getter, Action<T, object> setter,
        Type deserializeType = null)
        : base(getter, setter)
    {
        // The base writes values as plain ints; deserializeType lets reading target the enum type,
        // and it defaults to int.
        _deserializeType = deserializeType ?? typeof(int);
    }
}

public class ExtendedDataMemberAttribute : Attribute, IDataMemberAttribute
{
    public readonly string name;
    public readonly Type type;
    public readonly Type overrideDeserializeType;
    public readonly DataMemberSerializationOptions options;

    /// <summary>
    /// The default options skip default values. With SkipIfNull, an AdsHistoryItem whose DayViews
    /// is 0 is written without its dv key.
    /// </summary>
    public ExtendedDataMemberAttribute(string pName, Type pType = null,
        DataMemberSerializationOptions pOptions =
            DataMemberSerializationOptions.SkipIfNull,
        Type pOverrideDeserializeType = null)
    {
        name = pName;
        type = pType;
        options = pOptions;
        overrideDeserializeType = pOverrideDeserializeType;
    }
    public ExtendedDataMemberAttribute(string pName, DataMemberSerializationOptions pOptions) : this(pName, null, pOptions) { }

    public string Name
    {
        get { return name; }
    }

    public IDataMemberSerializer<T> CreateDataMemberSerializer<T>(
        System.Reflection.PropertyInfo propertyInfo)
    {
        // An explicit type overrides the member's own type for writing, and the deserialize type
        // defaults to that result.
        var tp = type ?? propertyInfo.PropertyType;
        var odtp = overrideDeserializeType ?? tp;
        return new ExtendedDataMemberSerializer<T>(x => propertyInfo.GetValue(x, null),
            (x, y) => propertyInfo.SetValue(x, y, null),
            propertyInfo.PropertyType, 
            tp, odtp, options);
    }

    public IDataMemberSerializer<T> CreateDataMemberSerializer<T>(
        System.Reflection.FieldInfo fieldInfo)
    {
        var tp = type ?? fieldInfo.FieldType;
        var odtp = overrideDeserializeType ?? tp;
        return new ExtendedDataMemberSerializer<T>(x => fieldInfo.GetValue(x),
            (x, y) => fieldInfo.SetValue(x, y),
            fieldInfo.FieldType,
            tp, odtp, options);
    }
}

public class ExtendedDataMemberSerializer<T> : DataMemberSerializer<T>
{
    private DataMemberSerializationOptions _options;
    private Type _propertyType;
    private TypeCode _typeCode;

    public ExtendedDataMemberSerializer(Func<T, object> getter, Action<T, object> setter, Type propertyType, Type serializeType, Type deserializeType,
        DataMemberSerializationOptions options)
        : base(getter, setter, serializeType)
    {
        _propertyType = propertyType;
        _options = options;
        // The type code of the serialize type chooses which default check IgnoreSerialization
        // applies.
        _typeCode = Type.GetTypeCode(serializeType);
        _deserializeType = deserializeType;
    }

    public override bool IgnoreSerialization(T obj)
    {
        // SkipAll takes precedence over SkipIfNull. Despite its name, SkipIfNull also skips zero
        // numbers, empty strings and false.
        if ((_options & DataMemberSerializationOptions.SkipAll) != 0)
            return true;
        else if ((_options & DataMemberSerializationOptions.SkipIfNull) != 0)
        {
            switch (_typeCode)
            {
                // For example, an int property holding 0 makes this return true, so the member is
                // omitted.
                case TypeCode.Int32: return (int) _getter(obj) == 0;
                case TypeCode.Int64: return (System.Int64) _getter(obj) == 0;
                case TypeCode.Single: return (float) _getter(obj) == 0;
                case TypeCode.String: return string.IsNullOrEmpty((string) _getter(obj));
                case TypeCode.Boolean: return !((bool) _getter(obj));
                default: return _getter(obj) == null;
            }
        }
        else
            return false;
    }

    protected override void WriteValue(T obj, IJsonWriter writer)
    {
        if (_propertyType != _serializeType)
        {
            var val = _getter(obj);
            // Converts only when an explicit type differs from the member's own, e.g. an int 7
            // with serialize type long is written as the long 7.
            writer.WriteValue(Convert.ChangeType(val, _serializeType), _serializeType);
        }
        else
            base.WriteValue(obj, writer);
    }
}

public class IntExtDataMemberAttribute : Attribute
{
    public readonly string name;

    public IntExtDataMemberAttribute(string pName)
    {
        name = pName;
    }
}

public class IntExtDataMemberSerializer<T> : DataMemberSerializer<T>
{
    private Func<T, int> _intGetter;

    public IntExtDataMemberSerializer(Func<T, int> getter, Action<T, object> setter)
        : base(null, setter, typeof(int))
    {
        _intGetter = getter;
    }

    public override bool IgnoreSerialization(T obj)
    {
        // A zero value is left out of the output.
        return _intGetter(obj) == 0;
    }

    protected override void WriteValue(T obj, IJsonWriter writer)
    {
        var val = _intGetter(obj);
        // Writes the int directly instead of going through the boxed value the base would use.
        writer.WriteNumber(val);
    }
}
