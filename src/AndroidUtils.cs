using UnityEngine;

/// <summary>
/// Calls into the Android side of the game.
/// </summary>
public static class AndroidUtils
{
    /// <summary>
    /// The install referrer the store passed to the app, or null when there is none (and off Android).
    /// </summary>
    public static string GetInstallReferrer()
    {
#if UNITY_ANDROID
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        return activity == null ? null : activity.Call<string>("getInstallReferrer");
#else
        return null;
#endif
    }
}
