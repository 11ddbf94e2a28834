namespace Match3Engine
{
    public class ChipSet
    {
        public class Probability
        {
        }
    }
}
