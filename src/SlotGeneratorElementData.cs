public class SlotGeneratorElementData
{
}
