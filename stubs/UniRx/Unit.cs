// Stand-in for UniRx (Reactive Extensions for Unity): its namespace, which FueUtils.cs imports; no member is called.
namespace UniRx
{
    public struct Unit
    {
    }
}
