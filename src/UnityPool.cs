using System;
using UnityEngine;

/// <summary>
/// Hands out objects made by its generator (given the pool's name), kept under the pool's root;
/// they start inactive unless the pool is an active one.
/// </summary>
public class UnityPool<T> where T : UnityEngine.Object, IUnityPoolable
{
    private readonly Func<string, T> _generator;
    private readonly Transform _root;
    private readonly bool _active;

    public UnityPool(Func<string, T> generator, Transform root, bool active)
    {
        _generator = generator;
        _root = root;
        _active = active;
    }

    public T GetObject()
    {
        T item = _generator(_root.name);
        Component component = item as Component;
        if (component)
        {
            component.transform.SetParent(_root, false);
            component.gameObject.SetActive(_active);
        }
        return item;
    }
}
