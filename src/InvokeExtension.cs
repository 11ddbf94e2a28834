public static class InvokeExtension
{
}
