public interface IIapEventHandler
{
}
