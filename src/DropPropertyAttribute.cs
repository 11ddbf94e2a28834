using UnityEngine;

/// <summary>
/// Editor aid: a field that takes a value from an object dropped on it in the inspector (its local
/// position). No effect at run time.
/// </summary>
public class DropPropertyAttribute : PropertyAttribute
{
    public enum Type
    {
        LocalPosition
    }

    public readonly Type PropertyType;

    public DropPropertyAttribute(Type type)
    {
        PropertyType = type;
    }
}
