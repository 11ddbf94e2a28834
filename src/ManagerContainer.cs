public class ManagerContainer
{
}
