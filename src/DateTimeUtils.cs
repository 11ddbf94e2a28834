using System;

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
}
