/// <summary>
/// Base for queued game events: each instance takes a creation index from a shared static counter
/// and a priority readable as an integer, while subclasses supply a name, a start step and a
/// completion test.
/// </summary>
public abstract class BaseGameEvent
{
	private static int _counter;

	public GameEventsPriority Priority { get; private set; }

	public long Index { get; private set; }

	public BaseGameEvent(GameEventsPriority priority = GameEventsPriority.Normal)
	{
		Index = _counter;
		Priority = priority;
		_counter++;
	}

	public int GetPriorityValue()
	{
		return (int)Priority;
	}

	public abstract string GetName();

	public abstract void Start();

	public abstract bool IsCompleted();
}
