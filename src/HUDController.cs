public class HUDController
{
}
