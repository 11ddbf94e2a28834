public class ResourcesLoadingMode : BaseLoadingMode
{
}
