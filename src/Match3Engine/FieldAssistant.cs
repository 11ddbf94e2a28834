namespace Match3Engine
{
    public class FieldAssistant
    {
    }
}
