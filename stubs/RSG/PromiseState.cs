// Stand-in for RSG.PromiseState (members come with the work that needs them).
namespace RSG
{
    public enum PromiseState
    {
    }
}
