/// <summary>
/// Where a purchase was made from, passed along with it to the purchase listeners.
/// </summary>
public class SourceParameters
{
}
