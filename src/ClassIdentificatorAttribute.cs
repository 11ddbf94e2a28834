using System;

/// <summary>
/// The id a universal save item is saved under (SubClassSerializer).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class ClassIdentificatorAttribute : Attribute
{
    public readonly int Id;

    public ClassIdentificatorAttribute(int id)
    {
        Id = id;
    }
}
