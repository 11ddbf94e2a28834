/*
 * Passes each animation event name to an IAnimatorEventHandler component that Start looks up once
 * on the assigned GameObject.
 */
using UnityEngine;

public class AnimatorEventController : MonoBehaviour
{
    [SerializeField] private GameObject _animatorGameObjectEventHandler;
    private IAnimatorEventHandler        _animatorEventHandler;

    private void Start()
    {
        if (_animatorGameObjectEventHandler != null)
        {
            _animatorEventHandler = _animatorGameObjectEventHandler.GetComponent<IAnimatorEventHandler>();
        }
    }

    public void OnAnimEvent(string eventName)
    {
        // The handler stays null when no GameObject is assigned, when none of its components
        // implements the interface, or before Start runs, so those events are ignored.
        if (_animatorEventHandler != null)
        {
            _animatorEventHandler.OnAnimEvent(eventName);
        }
    }
}
