public class CollectLevelLogic : LevelLogic
{
}
