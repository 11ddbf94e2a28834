using Assets.Scripts.Common;
using Assets.Scripts.Data.UI.State.Island;
using Assets.Scripts.UI.Bubble;
using Assets.Scripts.UI.Islands.Zobina.Operations.Buildings;
using Assets.Scripts.UI.Trade;
using SpecialEvents.DataProviding;
using UnityEngine;

/// <summary>
/// Animation events arrive as plain strings, so implementers match them by name.
/// </summary>
public interface IAnimatorEventHandler
{
   void OnAnimEvent(string eventName);
}
