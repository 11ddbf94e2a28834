/// <summary>
/// The saved state of an event's modifier.
/// </summary>
public interface IModificatorSaveData
{
}
