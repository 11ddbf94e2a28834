namespace Match3Engine
{
    public interface IMatch3TaskLogicHandler
    {
    }
}
