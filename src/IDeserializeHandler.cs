/// <summary>
/// A save item that finishes itself after its members are read (ExtendedHandledSerializer calls it).
/// </summary>
public interface IDeserializeHandler
{
    void OnDeserialize();
}
