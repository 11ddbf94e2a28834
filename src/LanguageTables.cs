/// <summary>
/// Names of the text tables that Language reads.
/// </summary>
public static class LanguageTables
{
    public const string Predefined = "Predefined";
}
