namespace Match3Engine
{
    public class AudioAssistant
    {
    }
}
