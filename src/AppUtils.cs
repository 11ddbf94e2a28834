/*
 * Static helpers that expose device, platform and app information and apply per-device performance
 * settings. Graphics quality is resolved once from general settings or a hardware check, cached,
 * and then mapped to a frame-rate mode. That mode and a drag threshold are applied again whenever
 * the code enters a location scene or a match-3 board. The remaining helpers build identifiers,
 * support emails, elapsed-time labels and external links from Unity's SystemInfo, Screen and
 * Application APIs and from Android calls over JNI.
 */
using System;
using System.Text.RegularExpressions;
using DG.Tweening;
using Match3Engine;
using UnityEngine;
using UnityEngine.EventSystems;

public static class AppUtils
{
    /// <summary>
    /// Compared against SystemInfo.deviceUniqueIdentifier in GetDeviceId; when they match, a
    /// generated per-install id is used instead.
    /// </summary>
    private const string ZERO_ANDROID_DEVICE_ID = "dd4b21e9ef71e1291183a46b913ae6f2";

    /// <summary>
    /// Current frame-rate mode, set through SetFPSMode and read each time OnLocationStarted or
    /// OnMatch3Started runs.
    /// </summary>
    public static FPSMode fpsMode;

    public static void LogToUnityServer(string s)
    {
        // The message is wrapped in an Exception so it is logged as an exception with a stack
        // trace rather than as a plain log line.
        Debug.LogException(new Exception(s));
    }

    public static void LogToUnityServerWithLevel(string s)
    {
        // Needs LevelLoadController.Instance to exist; the loaded level number is appended, e.g.
        // "msg" becomes "msg levelNum:12".
        LogToUnityServer(s + string.Format(" levelNum:{0}", LevelLoadController.Instance.LoadedLevelNum));
    }

    public static void OpenLinkInNewTab(string url, bool isfbLink = false)
    {
        if (!isfbLink)
        {
            Application.OpenURL(url);
        }
        else
        {
            const string packageInfo = "com.facebook.katana";
            // Only when the Android package is installed is the app-scheme page URL opened;
            // otherwise the web URL is used as a fallback.
            if (CheckPackageAppIsPresent(packageInfo))
            {
                const string fbAppUrl = "fb://page/100000000000001";
                Application.OpenURL(fbAppUrl);
            }
            else
            {
                Application.OpenURL(url);
            }
        }
    }

    public static string GetQueryString()
    {
        int queryStartPos = Application.absoluteURL.IndexOf("?", StringComparison.Ordinal);
        return queryStartPos == -1 ? string.Empty : Application.absoluteURL.Split('?')[1];
    }

    public static void SendEmail(string email, string subject, string body)
    {
        // Subject and body are escaped, but the address is inserted as given.
        var mail = string.Format("mailto:{0}?subject={1}&body={2}", email, EscapeURL(subject), EscapeURL(body));
        Application.OpenURL(mail);
    }

    public static string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public static void ShowInviteButton()
    {
    }

    public static void ShowFacebookIdInWeb()
    {
    }

    public static void ShowInternalIdInWeb(string id)
    {
    }

    public static void FeedToFacebook(string title, string desc, string pictureURL)
    {
    }

    /// <summary>
    /// Caches the ByScreenSize result; None means the hardware check has not run yet.
    /// </summary>
    private static AssetBundlesVariant _grahpicsQuality = AssetBundlesVariant.None;

    public static AssetBundlesVariant GetAssetBundleVariant()
    {
        var generalSettings = ResourceManager.GetGeneralSettings();
        switch (generalSettings.graphicsQuality)
        {
            case GeneralSettings.GraphicsQuality.ByScreenSize:
                // The hardware check runs at most once per process, while the Force settings skip
                // the cache entirely.
                if (_grahpicsQuality == AssetBundlesVariant.None)
                {
                    _grahpicsQuality = GraphicsQualityCheck();
                }

                return _grahpicsQuality;
            case GeneralSettings.GraphicsQuality.ForceSD:
                return AssetBundlesVariant.GraphicsSD;
            case GeneralSettings.GraphicsQuality.ForceMD:
                return AssetBundlesVariant.GraphicsMD;
            case GeneralSettings.GraphicsQuality.ForceHD:
                return AssetBundlesVariant.GraphicsHD;
            default:
                return AssetBundlesVariant.GraphicsHD;
        }
    }

    /// <summary>
    /// Returns HD only when both screen dimensions reach DEVICE_SCREEN_SIZE, RAM exceeds DEVICE_RAM
    /// and the CPU frequency exceeds DEVICE_CPU_FREQUENCY. It returns MD when only the CPU check
    /// fails and SD when the screen or RAM check fails. It never returns None.
    /// </summary>
    public static AssetBundlesVariant GraphicsQualityCheck()
    {
        Debug.LogFormat("Quality: Resolution: {0}x{1}. CPU: {2}. RAM: {3}.", Screen.width, Screen.height, SystemInfo.processorFrequency, SystemInfo.systemMemorySize);

        if (Screen.height >= Constants.DEVICE_SCREEN_SIZE && Screen.width >= Constants.DEVICE_SCREEN_SIZE &&
            SystemInfo.systemMemorySize > Constants.DEVICE_RAM)
        {
            bool isMD = SystemInfo.processorFrequency <= Constants.DEVICE_CPU_FREQUENCY;
            if (!isMD)
            {
                Debug.Log("Quality: Graphics: HD");
                return AssetBundlesVariant.GraphicsHD;
            }

            Debug.Log("Quality: Graphics: MD");
            return AssetBundlesVariant.GraphicsMD;
        }
        Debug.Log("Quality: Graphics: SD");
        return AssetBundlesVariant.GraphicsSD;
    }

    public static void SetDefaultFPSMode()
    {
        // GetAssetBundleVariant never returns None, so one of the three branches always sets a
        // mode.
        var selectedLQ = GetAssetBundleVariant();
        if (selectedLQ == AssetBundlesVariant.GraphicsHD)
            SetFPSMode(FPSMode.High);
        else if (selectedLQ == AssetBundlesVariant.GraphicsMD)
            SetFPSMode(FPSMode.Medium);
        else if (selectedLQ == AssetBundlesVariant.GraphicsSD)
            SetFPSMode(FPSMode.Low);
    }

    public static void SetFPSMode(FPSMode mode)
    {
        fpsMode = mode;

        // Applies the new mode straight away with the location-scene values, even if a match-3
        // board is open.
        OnLocationStarted();
    }

    /// <summary>
    /// Location-scene frame rates are 300, 60, 60 and 30 for MaxPossible, High, Medium and Low. Any
    /// other mode leaves targetFrameRate unchanged. The drag threshold is always taken from
    /// sceneDragThreshold.
    /// </summary>
    public static void OnLocationStarted()
    {
        switch (fpsMode)
        {
            case FPSMode.MaxPossible:
                Application.targetFrameRate = 300;

                break;

            case FPSMode.High:

                Application.targetFrameRate = 60;
                break;

            case FPSMode.Medium:

                Application.targetFrameRate = 60;
                break;

            case FPSMode.Low:

                Application.targetFrameRate = 30;
                break;
        }
        UpdateDragThreshold(ResourceManager.GetGameSettings().sceneDragThreshold);

    }

    /// <summary>
    /// Matches OnLocationStarted except that Low also gets 60 fps and the drag threshold comes from
    /// match3DragThreshold.
    /// </summary>
    public static void OnMatch3Started()
    {
        switch (fpsMode)
        {
            case FPSMode.MaxPossible:
                Application.targetFrameRate = 300;

                break;

            case FPSMode.High:

                Application.targetFrameRate = 60;
                break;

            case FPSMode.Medium:

                Application.targetFrameRate = 60;
                break;

            case FPSMode.Low:

                Application.targetFrameRate = 60;
                break;
        }
        UpdateDragThreshold(ResourceManager.GetGameSettings().match3DragThreshold);
    }

    public static void UpdateDragThreshold(int value)
    {
        // Only the first EventSystem found is updated; if there is none in the scene, nothing
        // happens.
        EventSystem eventSys = GameObject.FindObjectOfType<EventSystem>();
        if (eventSys != null)
        {
            eventSys.pixelDragThreshold = value;
        }
    }

    public static string GetActualUserId()
    {
        return GameServer.Instance.GetActualId;
    }

    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long GetCurrentUnixTimestampMillis()
    {
        // The cast truncates fractional milliseconds toward zero.
        return (long) (DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
    }

    /// <summary>
    /// Walks every installed package over JNI and checks for an exact name match with CompareTo;
    /// this is a linear scan and Android-only.
    /// </summary>
    private static bool CheckPackageAppIsPresent(string package)
    {
        var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        var packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        var appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int count = appList.Call<int>("size");
        for (int i = 0; i < count; i++)
        {
            AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");
            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Filled by OnGetAdvertisingId; until then, or if the callback supplies null or empty,
    /// GetAdvertisingId asks IronSource instead.
    /// </summary>
    private static string _advertisingId;

    public static string GetDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    public static string GetOperatingSystem()
    {
        return SystemInfo.operatingSystem;
    }

    public static string GetAdvertisingId()
    {
        return String.IsNullOrEmpty((_advertisingId)) ? IronSource.Agent.getAdvertiserId() : _advertisingId;
    }
	
    /// <summary>
    /// The delegate is created once and kept in a static field so that repeated requests reuse the
    /// same callback instance.
    /// </summary>
    private static Application.AdvertisingIdentifierCallback cb;

    public static void RequestAdvertisingIdAsync()
    {
        if (cb == null)
        {
            cb = new Application.AdvertisingIdentifierCallback(OnGetAdvertisingId);
        }

        Application.RequestAdvertisingIdentifierAsync(cb);
    }

    private static void OnGetAdvertisingId(string advertisingId, bool trackingEnabled, string errorMsg)
    {
        // Overwrites any earlier value even when errorMsg reports a failure.
        _advertisingId = advertisingId;
        Debug.LogFormat("ADVERTISING ID RECEIVED {0}, {1}, {2}", _advertisingId, trackingEnabled, errorMsg);
    }
    
    public static string GetInstallReferrer()
    {
        return AndroidUtils.GetInstallReferrer();
    }

    /// <summary>
    /// Captures versions with two or three numeric parts.
    /// </summary>
    private static Regex _osVersionRegex = new Regex(@"\d+\.\d+(\.\d+)?");

    public static string GetMobileOSVersion()
    {
        var _version = SystemInfo.operatingSystem;
        // "Android OS 4.2.2 / API-17 (JDQ39/17002671)" -> 4.2.2
        var _match = _osVersionRegex.Match(_version);
        // Without a match, the full operatingSystem string is returned unchanged.
        if (_match.Success)
        {
            _version = _match.Groups[0].Value;
        }

        return _version;
    }

    public static void EnableScreenSleep(bool value)
    {
        // Passing true restores the system sleep timeout, and passing false keeps the screen on.
        Screen.sleepTimeout = (value) ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep;
    }

    public static string GetScreenResolutionString()
    {
        return string.Format("{0} x {1}", Screen.currentResolution.width, Screen.currentResolution.height);
    }

    public static string GetCurrentPlatform()
    {
        return "android";
    }

    private static string GetBuildNumber()
    {
        var generalSettings = ResourceManager.GetGeneralSettings();
        return generalSettings.androidVersionCode;
    }

    public static string GetReportIssueText(int coins, int level)
    {
        string emailText = Language.Get("Mail.ReportIssue.Text", "Predefined");

        string version = String.Format("{0} ({1})",  Application.version, GetBuildNumber());
        // Arguments fill indexes 0 to 7 in this order: user id, platform, device model, "version
        // (build)", memory, device id or "Unknown", coins and level.
        emailText = String.Format( emailText, GetActualUserId(), GetCurrentPlatform(), GetDeviceModel(), version, GetSystemMemoryMB(), (GetDeviceId() ?? "Unknown"), coins, level);
        return emailText;
    }

    public static string GetSystemMemoryMB()
    {
        return String.Format("{0}MB", SystemInfo.systemMemorySize);
    }

    public static string GetDeviceId()
    {
        string zeroDeviceId = String.Empty;
        string deviceID = GlobalStorageController.Instance.LocalStorage.GetFakeDeviceId();
        // A generated id is created only when none is stored and the system identifier equals the
        // known constant. It is then saved, so later calls return the same stored value.
        if (string.IsNullOrEmpty(deviceID) && ZERO_ANDROID_DEVICE_ID.Equals(SystemInfo.deviceUniqueIdentifier))
        {
            // Produces the constant, then "_", then the current time in milliseconds, making the
            // id unique per install.
            deviceID = ZERO_ANDROID_DEVICE_ID + "_" + DateTimeUtils.GetCurrentTimeInMs();
            GlobalStorageController.Instance.LocalStorage.SaveFakeDeviceId(deviceID);
        }

        return !string.IsNullOrEmpty(deviceID) ? deviceID : SystemInfo.deviceUniqueIdentifier + zeroDeviceId;
    }

    /// <summary>
    /// timeInPast must be UTC because it is subtracted from DateTime.UtcNow.
    /// </summary>
    public static string ConvertDateTimeIntervalToTimeleft(DateTime timeInPast)
    {
        string result = String.Empty;
        TimeSpan elapsed = DateTime.UtcNow - timeInPast;

        int seconds = elapsed.Seconds;
        int minutes = elapsed.Minutes;
        int hours = elapsed.Hours;
        int days = elapsed.Days;

        // Only the two largest non-zero units are shown. For example, 1 day 3 h 20 m gives "1d 3h
        // ago", 0 h 5 m 7 s gives "5m 7s ago", and 4 s gives "4s ago".
        if (days != 0)
            result = days + "d " + hours + "h";
        else if (hours != 0)
            result = hours + "h " + minutes + "m";
        else if (minutes != 0)
            result = minutes + "m " + seconds + "s";
        else
            result = seconds + "s";

        result += " ago";
        return result;
    }
}
