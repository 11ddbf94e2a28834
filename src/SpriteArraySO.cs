using UnityEngine;

/// <summary>
/// Generic asset that holds an array of Unity objects. SpriteArraySO gives it a concrete Sprite
/// type so it can be created from the Assets menu.
/// </summary>
public class ArraySO<T> : ScriptableObject where T : Object
{
    public T[] array;
}

[CreateAssetMenu(menuName = "Scriptable Objects/ArraySO/Sprite", order = 100)]
public class SpriteArraySO : ArraySO<Sprite>
{
}
