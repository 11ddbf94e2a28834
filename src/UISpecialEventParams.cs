/// <summary>
/// How an event dialog was opened: auto when the game opened it by itself.
/// </summary>
public class UISpecialEventParams
{
    public bool auto;
}
