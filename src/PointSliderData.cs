/*
 * Serializable pair mapping an integer point to a float value.
 */
using System;
using UnityEngine;

[Serializable]
public struct PointSliderData
{
    public int Point;
    public float Value;
}
