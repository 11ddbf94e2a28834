using System;
using System.Globalization;

public static class DateTimeUtils
{
    /// <summary>
    /// Seconds added to the system clock: game time moves with it (tests move it instead of waiting).
    /// </summary>
    public static int Shift;

    /// <summary>
    /// Unix time in seconds.
    /// </summary>
    public static int GetCurrentTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Shift;
    }

    /// <summary>
    /// Unix time in milliseconds, on the same clock as GetCurrentTime.
    /// </summary>
    public static long GetCurrentTimeInMs()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Shift * 1000L;
    }

    /// <summary>
    /// The UTC date and time of a Unix time in seconds.
    /// </summary>
    public static DateTime UnixTimeToDateTime(int unixTime)
    {
        return DateTimeOffset.FromUnixTimeSeconds(unixTime).UtcDateTime;
    }

    /// <summary>
    /// Reads a date written as the number yyyyMMdd, e.g. 20200131; any other number gives
    /// DateTime.MinValue.
    /// </summary>
    public static DateTime ParseIntDate(int date)
    {
        DateTime result;
        return DateTime.TryParseExact(date.ToString(CultureInfo.InvariantCulture), "yyyyMMdd", CultureInfo.InvariantCulture,
            DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result) ? result : DateTime.MinValue;
    }
}
