using UnityEngine;

/// <summary>
/// Marks a HUD panel that slides in and out; its buttons find it above them.
/// </summary>
public class UITweenMoveAnimation : MonoBehaviour
{
}
