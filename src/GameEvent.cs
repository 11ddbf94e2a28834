/// <summary>
/// Event arguments: a base holding the event type, plus a generic old/new value pair.
/// </summary>
public class GameEventArgs
{
	public GameEventType eventType;
}

public class ValueChangedArgs<T> : GameEventArgs
{
    public T Old { get; set; }
    public T New { get; set; }
}
