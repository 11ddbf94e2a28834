public class LanguageTables
{
}
