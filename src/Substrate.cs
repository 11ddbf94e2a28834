using System;
using Match3Engine;
using UnityEngine;

/// <summary>
/// A layer under a slot's chip (portal, transporter, road).
/// </summary>
public class Substrate : MonoBehaviour
{
    [NonSerialized] public Slot slot;
}
