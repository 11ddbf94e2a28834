public class AnimationObject
{
}
