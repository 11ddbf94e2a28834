namespace MainNative
{
    public class MainNativeController
    {
    }
}
