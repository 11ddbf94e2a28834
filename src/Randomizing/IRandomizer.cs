namespace Randomizing
{
    public interface IRandomizer
    {
    }
}
