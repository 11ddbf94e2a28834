using UnityEngine;

public class Entry : MonoBehaviour
{
    void Start()
    {
        #if UNITY_ANDROID
            SocialServices.SocialServicesPlatform.Authenticate(false);
        #endif

        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.LogWarning("Main menu scene loaded");
        }

        AppUtils.RequestAdvertisingIdAsync();
    }
}
