// Stand-in for JetBrains.Annotations (code-inspection attributes): Ability.cs imports the namespace and uses none of it.
namespace JetBrains.Annotations
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : System.Attribute
    {
    }
}
