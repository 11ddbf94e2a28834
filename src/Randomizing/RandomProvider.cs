namespace Randomizing
{
    public class RandomProvider
    {
    }
}
