public enum GameState
{
}
