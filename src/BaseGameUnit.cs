/*
 * A no-op IGameUnit base; OnGameEvent, unlike the others, is not virtual.
 */
using UnityEngine;

public class BaseGameUnit : IGameUnit
{
    public virtual void OnGameReset()
    {
    }

    public virtual void OnGameStart()
    {
    }

    public void OnGameEvent(GameEventArgs args)
    {
    }
}
