public class AnimationAssistant
{
}
