public class UIAnimationMode
{
}
