namespace Match3Engine
{
    public class Match3TaskLogicEventPart : Match3Engine.IMatch3TaskLogicHandler
    {
    }
}
