namespace Match3Level
{
    public class Goal
    {
    }
}
