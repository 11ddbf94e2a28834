using System;

/// <summary>
/// The analytics event an event class is sent as (DevToDevSystem.Custom).
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class AnalyticsEventNameAttribute : Attribute
{
    public readonly string Name;

    public AnalyticsEventNameAttribute(string name)
    {
        Name = name;
    }
}
