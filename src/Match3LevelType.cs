public class Match3LevelType
{
}
