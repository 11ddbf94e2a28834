/// <summary>
/// The outcome of a store purchase.
/// </summary>
public enum TXN_RESULT
{
    SUCCESS,
    FAILED
}
