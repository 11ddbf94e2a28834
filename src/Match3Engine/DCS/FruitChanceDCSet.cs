namespace Match3Engine.DCS
{
    public class FruitChanceDCSet
    {
    }
}
