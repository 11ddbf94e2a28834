/*
 * Animator state behaviour that toggles named objects at points in a state's life. Each
 * ObjectActivationData entry picks a transition type. OnStateEnter and OnStateExit entries run in
 * that callback, while OnAnimationEnd entries are scheduled on entry for the state's length plus
 * their delay. Toggling goes through the AnimationObjectsActivator on the animator's GameObject. A
 * deactivation also tells the CharacterAnimatorController that an animation ended.
 */
using UnityEngine;
using Assets.Scripts.Quests;
using CharacterSystem;
using System.Collections.Generic;
using System.Linq;

public class CallEventMult : StateMachineBehaviour
{
    /// <summary>
    /// Looked up lazily from the animator's GameObject on the first activation and reused
    /// afterwards. A null result is looked up again the next time.
    /// </summary>
    CharacterAnimatorController animController;
    AnimationObjectsActivator animObjActivator;
    
    public List<ObjectActivationData> ObjectActivationList = new List<ObjectActivationData>();
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ProcessObjects(StateTransitionType.OnStateEnter, animator, stateInfo);
        // OnAnimationEnd entries are scheduled here, at state entry, relative to the state's
        // length.
        ProcessObjects(StateTransitionType.OnAnimationEnd, animator, stateInfo);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ProcessObjects(StateTransitionType.OnStateExit, animator, stateInfo);
    }

    void ProcessObjects(StateTransitionType type, Animator animator, AnimatorStateInfo stateInfo)
    {
        var filteredDataList = ObjectActivationList.Where(x => x.StateTransitionType == type).ToList();
        switch (type)
        {
            case StateTransitionType.OnAnimationEnd:
            {
                for (int i = 0; i < filteredDataList.Count; i++)
                {
                    if (InvokeHelper.HasInstance)
                    {
                        // The index is copied so each delayed closure keeps its own entry rather
                        // than the loop variable's final value.
                        int i1 = i;
                        // The length is the state's duration in seconds. With length 2 and Delay
                        // 0.5, the object toggles 2.5 seconds after entry.
                        var duration = stateInfo.length;
                        InvokeHelper.Invoke(() => OnStateActivation(animator, filteredDataList[i1].AnimationObjectName, filteredDataList[i1].Activate), filteredDataList[i].Delay + duration);
                    }
                    else
                    {
                        // Without an InvokeHelper, the toggle happens at once on entry, and both
                        // length and delay are ignored.
                        OnStateActivation(animator, filteredDataList[i].AnimationObjectName, filteredDataList[i].Activate);
                    }
                }
                break;
            }
            default:
            {
                for (int i = 0; i < filteredDataList.Count; i++)
                {
                    // A zero or negative delay, or a missing InvokeHelper, makes the toggle happen
                    // right away.
                    if (filteredDataList[i].Delay > 0 && InvokeHelper.HasInstance)
                    {
                        int i1 = i;
                        InvokeHelper.Invoke(() => OnStateActivation(animator, filteredDataList[i1].AnimationObjectName, filteredDataList[i1].Activate), filteredDataList[i].Delay);
                    }
                    else
                    {
                        OnStateActivation(animator, filteredDataList[i].AnimationObjectName, filteredDataList[i].Activate);
                    }
                }
                break;
            }
        }
    }

    void OnStateActivation(Animator animator, string animationObjectName, bool activate)
    {
        if (animObjActivator == null)
        {
            animObjActivator = animator.gameObject.GetComponent<AnimationObjectsActivator>();
        }
        if (animController == null)
        {
            animController = animator.gameObject.GetComponent<CharacterAnimatorController>();
        }
        // Only deactivations report AnimationEnd; activations just toggle the object.
        if (animController != null && activate == false)
            animController.AnimationEnd();
        if (animObjActivator != null)
            animObjActivator.SetActiveGameObject(animationObjectName, activate);
    }
}
