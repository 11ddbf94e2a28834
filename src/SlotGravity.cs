public class SlotGravity
{
}
