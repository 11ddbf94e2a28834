public class SlotElementData
{
}
