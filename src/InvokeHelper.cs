public class InvokeHelper
{
}
