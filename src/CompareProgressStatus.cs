public enum CompareProgressStatus
{
}
