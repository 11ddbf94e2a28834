/*
 * Internet checks and avatar downloads run as coroutines on a singleton MonoBehaviour. A request
 * is polled each frame until it finishes or a timeout passes, and the caller gets a bool. The
 * avatar loader turns downloaded bytes into a centered Sprite.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkUtilities : MonoSingleton<NetworkUtilities>
{
    public static void CheckFBInternetConnection(Action<bool> callback)
    {
        // Gets or creates the singleton, because coroutines need a live MonoBehaviour to run on.
        var instance = MonoSingleton<NetworkUtilities>.CreateInstance(true);
        instance.CheckInternetConnection("https://m.facebook.com/", 5, callback);
    }

    public void CheckInternetConnection(string url, int timeout, Action<bool> callback)
    {
        StartCoroutine(CheckInternetConnectionCoroutine(url, timeout, callback));
    }

    IEnumerator CheckInternetConnectionCoroutine(string url, int timeout, Action<bool> callback)
    {
        float startTime = Time.time;
        using WWW www = new WWW(url);

        // The timeout is counted in seconds of Time.time, so it follows Time.timeScale.
        while (!www.isDone && Time.time < startTime + timeout)
        {
            yield return null;
        }

        var gSettings = ResourceManager.GetGeneralSettings();
        if (gSettings.DebugMode && !string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("DOWNLOAD FROM https://m.facebook.com/ FAILED " + www.error);
        }

        // A request that times out is not done, so it reports false, as does any request with an
        // error.
        callback(www.isDone && www.error == null);
    }

    /// <summary>
    /// Must be started with StartCoroutine by the caller. The callback runs only on success; 403,
    /// 404 and network errors log a message and return without calling it.
    /// </summary>
    public static IEnumerator LoadFBAvatar(int imageSize, string fbId, Action<Sprite> callback)
    {
        string avatarUrlFormat = "https://graph.facebook.com/{0}/picture?type=square&height={1}&width={2}";
        string avatarUrl = string.Format(avatarUrlFormat, fbId, imageSize, imageSize);

        using UnityWebRequest req = UnityWebRequest.Get(avatarUrl);
        yield return req.SendWebRequest();

        if (!req.isNetworkError)
        {
            if (req.responseCode == 404 || req.responseCode == 403)
            {
                Debug.LogFormat("Error: {0}", req.responseCode);
                yield break;
            }

            // LoadImage replaces the texture's size and format with those of the decoded image, so
            // these constructor values are only initial.
            Texture2D texture = new Texture2D(imageSize, imageSize, TextureFormat.DXT1, false);
            ImageConversion.LoadImage(texture, req.downloadHandler.data);
            Sprite avatarImageSprite = Sprite.Create(texture, new Rect(0, 0,
                texture.width, texture.height), new Vector2(0.5f, 0.5f));

            callback(avatarImageSprite);
        }
        else
        {
            Debug.LogFormat("Error: {0}", req.error);
        }
    }
}
