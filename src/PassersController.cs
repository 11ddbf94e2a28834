using UnityEngine;

/// <summary>
/// The passers-by walking through the garden, children of this object; pausing the system hides
/// them.
/// </summary>
public class PassersController : MonoSingleton<PassersController>
{
    public bool IsPaused { get; private set; }

    public void PauseSystem(bool pause)
    {
        IsPaused = pause;
        foreach (Transform passer in transform)
        {
            passer.gameObject.SetActive(!pause);
        }
    }
}
