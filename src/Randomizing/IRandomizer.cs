namespace Randomizing
{
    public interface IRandomizer
    {
        /// <summary>
        /// A number from min to max, both included; min when max is below it.
        /// </summary>
        int Range(int min, int max);
    }
}
