/*
 * Serializable entry for CallEventMult: which named object to activate or deactivate, at which
 * transition, and after what delay in seconds.
 */
using Assets.Scripts.Quests;
using System;

[Serializable]
public class ObjectActivationData
{
    public string AnimationObjectName;
    public bool Activate;
    public StateTransitionType StateTransitionType;
    public float Delay;
}
