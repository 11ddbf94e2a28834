public class DefaultLoadingMode : BaseLoadingMode
{
}
