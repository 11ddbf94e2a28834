public interface IBorder
{
}
