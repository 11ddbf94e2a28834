using UnityEngine;

/// <summary>
/// A tutorial stage's mask that leaves one rectangle of the screen uncovered.
/// </summary>
public class FUERectangleMask : MonoBehaviour
{
    public Rect rectangleRect;
}
