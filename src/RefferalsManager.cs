public class RefferalsManager
{
}
