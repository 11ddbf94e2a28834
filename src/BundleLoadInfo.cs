public class BundleLoadInfo
{
    public class BundleType
    {
    }
    public class LoadConditions
    {
    }
}
