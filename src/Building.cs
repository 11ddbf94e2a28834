/// <summary>
/// A garden building; its saves group buildings by state.
/// </summary>
public class Building
{
    public enum State
    {
        Built,
        Customizeable
    }
}
