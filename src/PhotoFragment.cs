public class PhotoFragment
{
}
