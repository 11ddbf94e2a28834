public class BaseLoadingMode
{
}
