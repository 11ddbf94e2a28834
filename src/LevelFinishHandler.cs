public class LevelFinishHandler : Match3Engine.IMatch3TaskLogicHandler
{
}
