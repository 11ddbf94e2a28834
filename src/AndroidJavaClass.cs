public class AndroidJavaClass
{
}
