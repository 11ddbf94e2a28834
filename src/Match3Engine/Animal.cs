namespace Match3Engine
{
    public class Animal
    {
    }
}
