/// <summary>
/// One skin of a building: its index (its bit in the saved mask) and whether it was bought.
/// </summary>
public class BuildingSkinOption
{
    public string Name { get; set; }

    public int Index { get; set; }

    public bool Purchased { get; set; }
}
