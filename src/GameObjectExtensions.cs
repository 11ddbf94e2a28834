/*
 * Extension helpers that shift a Vector3 along one axis and test LocationOptions flags bit by bit.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GameObjectExtensions
{
    public static Vector3 AddOffset(this Vector3 startPosition, AxisConstraint axis, float offset)
    {
        // Axis values other than X, Y and Z return the vector unchanged; for example, (1,2,3) with
        // Y and an offset of 0.5 gives (1,2.5,3).
        switch (axis)
        {
            case AxisConstraint.X:
                startPosition = new Vector3(startPosition.x + offset, startPosition.y, startPosition.z);
                break;
            case AxisConstraint.Y:
                startPosition = new Vector3(startPosition.x, startPosition.y + offset, startPosition.z);
                break;
            case AxisConstraint.Z:
                startPosition = new Vector3(startPosition.x, startPosition.y, startPosition.z + offset);
                break;
        }

        return startPosition;
    }

    public static bool HasFlag(this LocationOptions op, LocationOptions checkflag)
    {
        // True only when every bit of checkflag is set in op; a checkflag of zero is always true.
        return ((op & checkflag) == checkflag) ? true : false;
    }
}
