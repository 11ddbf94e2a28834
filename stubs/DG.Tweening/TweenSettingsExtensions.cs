// Stand-in for DG.Tweening.TweenSettingsExtensions (members come with the work that needs them).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
    }
}
