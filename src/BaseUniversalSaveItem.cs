/// <summary>
/// A save item written with its class id (ClassIdentificator) by SubClassSerializer.
/// </summary>
public abstract class BaseUniversalSaveItem
{
}
