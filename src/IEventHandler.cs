/// <summary>
/// A handler EventManager calls through the interfaces it implements.
/// </summary>
public interface IEventHandler
{
}
