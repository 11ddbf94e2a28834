public enum UIEventType
{
}
