/*
 * Owns object pools whose root objects sit under the singleton's GameObject; the pools are created
 * when the singleton initialises.
 */
using System;
using UnityEngine;

public class PoolManager : MonoSingleton<PoolManager>
{
	public PoolManager()
	{
		return;
	}

	/// <summary>
	/// Returns the existing instance, or creates one when none exists.
	/// </summary>
	public static PoolManager GetInstance()
	{
		if (MonoSingleton<PoolManager>.HasInstance)
		{
			return MonoSingleton<PoolManager>.Instance;
		}
		return MonoSingleton<PoolManager>.CreateInstance(false);
	}

	public UnityPool<Match3Engine.ParticleEffectBase> FlyParticle_Pool;

	protected override void Init()
	{
		base.Init();
		// Each new FlyParticle is an instance of the prefab loaded from Resources at
		// Match3/Effects/ plus the requested name. The pool is created with activePool false.
		InitPool("FlyParticle", name => Instantiate(Resources.Load<Match3Engine.ParticleEffectBase>("Match3/Effects/" + name)), out FlyParticle_Pool, false);
		return;
	}

	private void InitPool<T>(string poolName, Func<string, T> objGenerator, out UnityPool<T> targetPool, bool activePool) where T : UnityEngine.Object, IUnityPoolable
	{
		GameObject poolRoot;
		poolRoot = new GameObject(poolName);
		poolRoot.transform.SetParent(base.transform);
		targetPool = new UnityPool<T>(objGenerator, poolRoot.transform, activePool);
		return;
	}

	public void Precache()
	{
		return;
	}
}
