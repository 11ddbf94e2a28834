// Stand-in for DG.Tweening.ShortcutExtensions (members come with the work that needs them).
namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
    }
}
