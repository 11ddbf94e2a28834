/*
 * Holds a struct value and raises a UnityEvent carrying the previous and new value, but only when
 * an assignment actually changes the value.
 */
using System;
using UnityEngine.Events;

public struct ChangingValue<T> where T : struct
{
    [Serializable]
    public class ChangingValueEvent : UnityEvent<T, T>
    {
    }

    private T m_value;
    private ChangingValueEvent m_OnValueChanged;

    public ChangingValue(T value)
    {
        m_value = value;
        // Both constructors create the event. A default-constructed instance has a null event
        // until OnValueChanged is read.
        m_OnValueChanged = new ChangingValueEvent();
    }

    public ChangingValue(T value, UnityAction<T, T> onValueChanged)
    {
        m_value = value;
        m_OnValueChanged = new ChangingValueEvent();
        m_OnValueChanged.AddListener(onValueChanged);
    }

    public T Value
    {
        set
        {
            // Equality uses Equals, so assigning the same value again raises no event.
            if (!m_value.Equals(value))
            {
                T prevValue = m_value;
                m_value = value;
                EventHelper.SafeCall(m_OnValueChanged, prevValue, m_value);
            }
        }
        get { return m_value; }
    }

    public ChangingValueEvent OnValueChanged
    {
        get
        {
            // Creates the event on first read. On a struct copy, the new event is stored only in
            // that copy.
            if (m_OnValueChanged == null)
                m_OnValueChanged = new ChangingValueEvent();
            return m_OnValueChanged;
        }
    }
}
