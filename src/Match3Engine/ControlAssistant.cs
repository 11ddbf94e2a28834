namespace Match3Engine
{
    public class ControlAssistant
    {
    }
}
