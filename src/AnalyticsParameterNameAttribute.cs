using System;

/// <summary>
/// The analytics parameter a field of an event class is sent as (DevToDevSystem.Custom).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AnalyticsParameterNameAttribute : Attribute
{
    public readonly string Name;

    public AnalyticsParameterNameAttribute(string name)
    {
        Name = name;
    }
}
