using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Players' pictures, downloaded from Facebook by their Facebook id and kept by avatar id. A failed download
/// calls nobody back (the row keeps its default picture).
/// </summary>
public class AvatarManager : MonoBehaviour
{
    public const int AVATAR_SIZE = 128;

    private readonly Dictionary<string, Sprite> _avatars = new Dictionary<string, Sprite>();

    public void GetAvatar(Action<Sprite> onLoaded, string aid, string fbid)
    {
        Sprite sprite;
        if (aid != null && _avatars.TryGetValue(aid, out sprite))
        {
            onLoaded(sprite);
        }
        else if (!string.IsNullOrEmpty(fbid))
        {
            StartCoroutine(NetworkUtilities.LoadFBAvatar(AVATAR_SIZE, fbid, loaded =>
            {
                if (aid != null)
                {
                    _avatars[aid] = loaded;
                }
                onLoaded(loaded);
            }));
        }
    }
}
