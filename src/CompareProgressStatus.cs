/// <summary>
/// State of the comparison between the local progress and the account's progress on the server.
/// </summary>
public enum CompareProgressStatus
{
    Comparing,
    Resolved
}
