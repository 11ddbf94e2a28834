public class Match3LoadingMode : BaseLoadingMode
{
}
