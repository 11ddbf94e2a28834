using UnityEngine;

/// <summary>
/// A scene object that cutscenes animate, found by name through GameController.
/// </summary>
public class AnimationObject : MonoBehaviour
{
    public string ObjectName;

    private void Start()
    {
        if (GameController.HasInstance)
        {
            GameController.Instance.AddAnimationObject(this);
        }
    }
}
