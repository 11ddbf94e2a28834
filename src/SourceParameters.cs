public class SourceParameters
{
}
