public class UIGameWindow
{
}
