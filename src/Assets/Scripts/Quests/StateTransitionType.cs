namespace Assets.Scripts.Quests
{
    /// <summary>
    /// When an animator state's object toggle runs: on entering the state, on leaving it, or when its
    /// clip has played through.
    /// </summary>
    public enum StateTransitionType
    {
        OnStateEnter,
        OnStateExit,
        OnAnimationEnd
    }
}
