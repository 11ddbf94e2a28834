public class SlotData
{
}
