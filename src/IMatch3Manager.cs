public interface IMatch3Manager
{
}
