/*
 * Tests enum flags held in an int: every required bit must be set and every absent bit must be
 * clear.
 */
using System;
using Debug = UnityEngine.Debug;

using UnityEngine;
using UnityEngine.EventSystems;


public class FueUtils
{
    public static bool CheckFUEFlags<T>(int val, T required, T absent) where T : struct
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        T found = (T)(object)val;

        int rInt = Convert.ToInt32(required);
        int fInt = Convert.ToInt32(found);
        int aInt = Convert.ToInt32(absent);

        // Example: with val 5, required 1 and absent 2, 5&1 is 1 and ~5&2 is 2, so the result is
        // true.
        if ((fInt & rInt) != rInt || (~fInt & aInt) != aInt)
        {
            return false;
        }

        return true;
    }
}
