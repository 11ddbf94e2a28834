// Stand-in for RSG.PromiseState: the states of a promise.
namespace RSG
{
    public enum PromiseState
    {
        Pending,
        Resolved
    }
}
