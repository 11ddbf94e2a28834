/*
 * Collects every ParticleSystem under this object in Awake, inactive ones included. Disable then
 * stops each system along with its children, clears its live particles and deactivates its
 * GameObject.
 */
using UnityEngine;

public class ParticlesDisabler : MonoBehaviour
{
    private ParticleSystem[] _partSystems;

    private void Awake()
    {
        GetParticleSystems();
    }

    private void GetParticleSystems()
    {
        _partSystems = GetComponentsInChildren<ParticleSystem>(true);
    }

    public void Disable()
    {
        var particleSystemCount = _partSystems.Length;

        for (var i = 0; i < particleSystemCount; i++)
        {
            var psystem = _partSystems[i];

            psystem.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);

            psystem.gameObject.SetActive(false);
        }
    }
}
