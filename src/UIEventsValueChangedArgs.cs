/// <summary>
/// A UI event that carries the new value of what changed (e.g. the hearts count).
/// </summary>
public class UIEventsValueChangedArgs : UIEventsArgs
{
    public int NewValue;
}
