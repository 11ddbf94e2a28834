public interface IGameUnit
{
}
