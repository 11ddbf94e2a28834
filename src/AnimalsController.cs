using UnityEngine;

/// <summary>
/// The garden's animals, children of this object: out once spawned (the bird seeder quest spawns
/// them) and while the system is not paused.
/// </summary>
public class AnimalsController : MonoSingleton<AnimalsController>
{
    private bool _paused;

    public bool AnimalsSpawned { get; private set; }

    public void PauseSystem(bool pause)
    {
        _paused = pause;
        Refresh();
    }

    public void SpamAnimals(bool spawn)
    {
        AnimalsSpawned = spawn;
        Refresh();
    }

    private void Refresh()
    {
        foreach (Transform animal in transform)
        {
            animal.gameObject.SetActive(AnimalsSpawned && !_paused);
        }
    }
}
