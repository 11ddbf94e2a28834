namespace Match3Level
{
    public class FieldDataSO
    {
    }
}
