/*
 * Packs every int field and property of T that has a SerializeMaskAttribute into one JSON number.
 * The constructor collects members declared directly on T, including non-public ones, as
 * DataMemberMask objects. Serialize adds each member's value shifted left by its shift, and
 * Deserialize shifts the number right and masks it back into each member. Array indices are not
 * used here, so all members share the one number.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GameDevWare.Serialization;

public class ClassToIntSerializer<T> : TypeSerializer where T : new()
{
	private List<DataMemberMask<T>> _dataMembersMasks = new List<DataMemberMask<T>>();

	public override Type SerializedType
	{
		get
		{
			return typeof(T);
		}
	}

	public ClassToIntSerializer()
	{
		PropertyInfo[] properties = typeof(T).GetProperties(GetPropertySearchOptions());
		foreach (PropertyInfo propertyInfo in properties)
		{
			object[] customAttributes = propertyInfo.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
			if (customAttributes.Length == 1)
			{
				PropertyInfo prop = propertyInfo;
				SerializeMaskAttribute serializeMaskAttribute = customAttributes[0] as SerializeMaskAttribute;
				_dataMembersMasks.Add(new DataMemberMask<T>((T x) => prop.GetValue(x, null), delegate(T x, object y)
				{
					prop.SetValue(x, y, null);
				}, serializeMaskAttribute.mask, serializeMaskAttribute.shift));
			}
		}
		FieldInfo[] fields = typeof(T).GetFields(GetPropertySearchOptions());
		foreach (FieldInfo fieldInfo in fields)
		{
			object[] customAttributes = fieldInfo.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
			if (customAttributes.Length == 1)
			{
				FieldInfo field = fieldInfo;
				SerializeMaskAttribute serializeMaskAttribute = customAttributes[0] as SerializeMaskAttribute;
				_dataMembersMasks.Add(new DataMemberMask<T>((T x) => field.GetValue(x), delegate(T x, object y)
				{
					field.SetValue(x, y);
				}, serializeMaskAttribute.mask, serializeMaskAttribute.shift));
			}
		}
	}

	public override object Deserialize(IJsonReader reader)
	{
		T val = new T();
		if (reader.Token == JsonToken.Null)
		{
			// A JSON null gives a new T with default member values, not null.
			return val;
		}
		int intValue = reader.ReadInt32(false);
		for (int i = 0; i < _dataMembersMasks.Count; i++)
		{
			// Example: with masks 255 shift 0 and 255 shift 8, the number 770 sets the first
			// member to 770 & 255 = 2 and the second to (770 >> 8) & 255 = 3.
			_dataMembersMasks[i].SetIntValue(val, intValue);
		}
		return val;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		if (writer == null)
		{
			throw new ArgumentNullException("writer");
		}
		if (value == null)
		{
			throw new ArgumentNullException("value");
		}
		int packedValue = 0;
		for (int i = 0; i < _dataMembersMasks.Count; i++)
		{
			// Addition only equals a bitwise merge while the masked ranges do not overlap.
			packedValue += _dataMembersMasks[i].GetIntValue((T)value);
		}
		writer.WriteNumber(packedValue);
	}

	private BindingFlags GetPropertySearchOptions()
	{
		return BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	}
}
