/*
 * Wraps one int member's getter and setter with the shift and mask that place it inside a packed
 * number.
 */
using System;

public class DataMemberMask<T>
{
	private Func<T, object> _getter;

	private Action<T, object> _setter;

	private int _mask;

	private int _shift;

	public int Index
	{
		get;
		private set;
	}

	public DataMemberMask(Func<T, object> getter, Action<T, object> setter, int mask, int shift, int index = 0)
	{
		_getter = getter;
		_setter = setter;
		_mask = mask;
		_shift = shift;
		Index = index;
	}

	public int GetIntValue(T obj)
	{
		// The member must hold an int: the boxed value is unboxed to int, and SetIntValue stores
		// an int back.
		int value = (int)_getter(obj);
		value <<= _shift;
		return value;
	}

	public void SetIntValue(T obj, int value)
	{
		value >>= _shift;
		value &= _mask;
		_setter(obj, value);
	}
}
