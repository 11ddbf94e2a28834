using UnityEngine;

/// <summary>
/// The garden camera, kept within the garden's bounds (no bounds when max is not above min).
/// </summary>
public class CameraController : MonoBehaviour
{
    public Vector2 minPosition;

    public Vector2 maxPosition;

    /// <summary>
    /// Brings the camera back within the bounds, after a load or a bounds change.
    /// </summary>
    public void UpdateCameraSettings()
    {
        transform.position = Clamp(transform.position);
    }

    public void MoveCameraByTargetPositionImmediately(Vector3 target)
    {
        StopAllCoroutines();
        transform.position = Clamp(target);
    }

    private Vector3 Clamp(Vector3 position)
    {
        if (maxPosition.x > minPosition.x)
        {
            position.x = Mathf.Clamp(position.x, minPosition.x, maxPosition.x);
        }
        if (maxPosition.y > minPosition.y)
        {
            position.y = Mathf.Clamp(position.y, minPosition.y, maxPosition.y);
        }
        return position;
    }
}
