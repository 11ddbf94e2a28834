/// <summary>
/// A bonus wheel, by id (its free spins are kept in the save's roulette block).
/// </summary>
public class Roulette
{
    public string Id { get; private set; }

    public Roulette(string id)
    {
        Id = id;
    }
}
