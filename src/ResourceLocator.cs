public class ResourceLocator
{
}
