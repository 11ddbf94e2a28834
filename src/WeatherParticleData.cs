/*
 * Serializable settings for one weather type's particle effect, together with the instance it
 * creates. AddParticle instantiates the prefab under the main camera's WeatherController at
 * LocalOffset, which defaults to 15 units along local z. It then caches the instance's
 * ParticleSystems, inactive ones included, and a repeat call is ignored while the instance exists.
 * Destroy removes the instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class WeatherParticleData
{
    public WeatherType WeatherType;
    public GameObject ParticlePrefab;
    private GameObject _createdParticle;
    public float MaxZoomKoef = 1;
    public Vector3 LocalOffset = new Vector3(0, 0, 15);

    public List<ParticleSystem> _particleSystems { get; private set; }

    public void AddParticle()
    {
        if (_createdParticle != null) return;

        _createdParticle =
            GameObject.Instantiate(ParticlePrefab, GameController.Instance.GetMainCamera().GetComponent<WeatherController>().transform);
        _createdParticle.transform.localPosition = Vector3.zero + LocalOffset;

        _particleSystems = _createdParticle.GetComponentsInChildren<ParticleSystem>(true).ToList();
    }

    public void Destroy()
    {
        // Unity's null check treats a destroyed object as null, so a later AddParticle creates a
        // new instance.
        MonoBehaviour.Destroy(_createdParticle);
    }
}
