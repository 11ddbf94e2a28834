public class BuildingSkinOption
{
}
