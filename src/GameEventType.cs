public enum GameEventType
{
}
