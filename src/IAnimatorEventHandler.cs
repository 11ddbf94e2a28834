/*
 * Contract for receiving named animation events through one string callback.
 */
using UnityEngine;

public interface IAnimatorEventHandler
{
   void OnAnimEvent(string eventName);
}
