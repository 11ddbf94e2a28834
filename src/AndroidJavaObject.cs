public class AndroidJavaObject
{
}
