using Match3Engine;

/// <summary>
/// A jam chip: a rainbow cannot be swapped with it.
/// </summary>
public class Juice : Chip
{
}
