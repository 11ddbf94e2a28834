using System;
using UnityEngine;

/// <summary>
/// Sprites grouped by id (an art asset of a bundle).
/// </summary>
public class SpriteCollection : ScriptableObject
{
    [Serializable]
    public class SpriteGroup
    {
        public string id;
        public Sprite[] sprites = new Sprite[0];
    }

    public SpriteGroup[] groups = new SpriteGroup[0];

    /// <summary>
    /// Null when no group has the id.
    /// </summary>
    public SpriteGroup GetSpriteGroup(string id)
    {
        return Array.Find(groups, x => x.id == id);
    }
}
