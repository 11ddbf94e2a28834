public class UIMainController
{
}
