// Stand-in for DG.Tweening.Ease (members come with the work that needs them).
namespace DG.Tweening
{
    public enum Ease
    {
    }
}
