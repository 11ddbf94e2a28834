public class UIEventsValueChangedArgs : UIEventsArgs
{
}
