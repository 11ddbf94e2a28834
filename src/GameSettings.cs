public class GameSettings
{
}
