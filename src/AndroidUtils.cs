public class AndroidUtils
{
}
