/*
 * Packs the int fields and properties of T into a JSON array of numbers, or a single number when
 * every member sits at index 0. The constructor finds members tagged with
 * SerializeArrayIndexAttribute once and wraps each as a DataMemberMask, with an optional
 * SerializeMaskAttribute supplying its mask and shift. On writing, the shifted values of all
 * members that share an index are added into that slot. On reading, each slot's number is shifted
 * and masked back into every member with that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameDevWare.Serialization;

public class ClassToArraySerializer<T> : TypeSerializer where T : new()
{
	private List<DataMemberMask<T>> _dataMembersMasks = new List<DataMemberMask<T>>();

	private int _maxIndex;

	public override Type SerializedType
	{
		get
		{
			return typeof(T);
		}
	}

	public ClassToArraySerializer()
	{
		PropertyInfo[] properties = typeof(T).GetProperties(GetPropertySearchOptions());
		foreach (PropertyInfo propertyInfo in properties)
		{
			// Only members declared on T itself are considered, and a member is used only when it
			// has exactly one index attribute.
			object[] indexAttributes = propertyInfo.GetCustomAttributes(typeof(SerializeArrayIndexAttribute), true);
			if (indexAttributes.Length == 1)
			{
				PropertyInfo prop = propertyInfo;
				SerializeArrayIndexAttribute serializeArrayIndexAttribute = indexAttributes[0] as SerializeArrayIndexAttribute;
				// Without a mask attribute the member takes the whole slot: shift 0 and a mask
				// that keeps all bits but the sign bit.
				int mask = int.MaxValue;
				byte shift = 0;
				object[] maskAttributes = propertyInfo.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
				if (maskAttributes.Length == 1)
				{
					SerializeMaskAttribute serializeMaskAttribute = maskAttributes[0] as SerializeMaskAttribute;
					mask = serializeMaskAttribute.mask;
					shift = serializeMaskAttribute.shift;
				}
				_dataMembersMasks.Add(new DataMemberMask<T>((T x) => prop.GetValue(x, null), delegate(T x, object y)
				{
					prop.SetValue(x, y, null);
				}, mask, shift, serializeArrayIndexAttribute.index));
			}
		}
		FieldInfo[] fields = typeof(T).GetFields(GetPropertySearchOptions());
		foreach (FieldInfo fieldInfo in fields)
		{
			object[] indexAttributes = fieldInfo.GetCustomAttributes(typeof(SerializeArrayIndexAttribute), true);
			if (indexAttributes.Length == 1)
			{
				FieldInfo field = fieldInfo;
				SerializeArrayIndexAttribute serializeArrayIndexAttribute = indexAttributes[0] as SerializeArrayIndexAttribute;
				int mask = int.MaxValue;
				byte shift = 0;
				object[] maskAttributes = fieldInfo.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
				if (maskAttributes.Length == 1)
				{
					SerializeMaskAttribute serializeMaskAttribute = maskAttributes[0] as SerializeMaskAttribute;
					mask = serializeMaskAttribute.mask;
					shift = serializeMaskAttribute.shift;
				}
				_dataMembersMasks.Add(new DataMemberMask<T>((T x) => field.GetValue(x), delegate(T x, object y)
				{
					field.SetValue(x, y);
				}, mask, shift, serializeArrayIndexAttribute.index));
			}
		}
		if (_dataMembersMasks.Count > 0)
		{
			// _maxIndex stays 0 when no member is tagged, so Serialize then writes a single 0.
			_maxIndex = _dataMembersMasks.Max((DataMemberMask<T> x) => x.Index);
		}
	}

	public override object Deserialize(IJsonReader reader)
	{
		T val = new T();
		// A JSON null yields a fresh T, not null.
		if (reader.Token == JsonToken.Null)
		{
			return val;
		}
		if (reader.Token == JsonToken.ArrayBegin)
		{
			int index = 0;
			// The array position decides the index; positions with no matching member are read and
			// ignored.
			while (reader.NextToken() && reader.Token != JsonToken.ArrayEnd)
			{
				int intValue = reader.ReadInt32(false);
				UpdateMembers(val, intValue, index);
				index++;
			}
		}
		else
		{
			int intValue = reader.ReadInt32(false);
			UpdateMembers(val, intValue, 0);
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
		if (_maxIndex > 0)
		{
			// Example: a member with mask 15 and shift 0 holding 3, and one with mask 15 and shift
			// 4 holding 2, both at index 1, give slot 1 = 3 + (2 << 4) = 35; slot 0 has no members
			// and is written as 0.
			writer.WriteArrayBegin(_maxIndex + 1);
			for (int i = 0; i <= _maxIndex; i++)
			{
				int valueFromMembers = GetValueFromMembers((T)value, i);
				writer.WriteNumber(valueFromMembers);
			}
			writer.WriteArrayEnd();
		}
		else
		{
			int valueFromMembers = GetValueFromMembers((T)value, 0);
			writer.WriteNumber(valueFromMembers);
		}
	}

	private BindingFlags GetPropertySearchOptions()
	{
		return BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	}

	private void UpdateMembers(T obj, int intValue, int index)
	{
		for (int i = 0; i < _dataMembersMasks.Count; i++)
		{
			if (index == _dataMembersMasks[i].Index)
			{
				_dataMembersMasks[i].SetIntValue(obj, intValue);
			}
		}
	}

	private int GetValueFromMembers(T obj, int index)
	{
		int sum = 0;
		for (int i = 0; i < _dataMembersMasks.Count; i++)
		{
			if (index == _dataMembersMasks[i].Index)
			{
				// Values are summed, so members that share an index must occupy disjoint bit
				// ranges or their bits carry into each other.
				sum += _dataMembersMasks[i].GetIntValue(obj);
			}
		}
		return sum;
	}
}
