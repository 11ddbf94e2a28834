public class BundleParams
{
}
