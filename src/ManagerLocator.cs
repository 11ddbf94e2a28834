public class ManagerLocator
{
}
