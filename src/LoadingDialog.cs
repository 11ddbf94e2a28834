/*
 * Runs a loading screen whose progress bar and caption come from a mode object picked out of a
 * dictionary by LoadingMode. OnOpen hides the hint objects, shows version text only in debug or
 * cheat builds, switches mode when an argument is given, and resets the bar. ChangeLoadingMode
 * stops the long-loading coroutine, applies the visuals for the new mode, stores it, and restarts
 * the updater that calls UpdateProgressBar on each tick. Only Resources mode starts a realtime
 * timer that later reveals a support button. Pressing that button uploads logs and opens either
 * the FAQ or a prefilled email.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Assets.Scripts.Core;

public class LoadingDialog : BaseDialog
{
    public enum LoadingMode
    {
        Default,
        Resources,
        Locations,
        ToMatch3,
        FromMatch3,
        SwitchScene
    }
    
    public TMP_Text loadingTextElement;
    public Slider progressBar;
    public UIUpdater progressBarUpdater;
    public TMP_Text hintTextElement;
    public GameObject hintTextBackImage;
    public GameObject logoImage;
    public GameObject Fruitsback;
    public string[] hintTextKeys;
    public List<GameObject> Hints;

    [SerializeField] TMP_Text versionTextElement;
    [SerializeField] float _loadingCheckTime = 90;
    [SerializeField] private Button _supportButton;
    [SerializeField] private CanvasGroup _canvasGroup;

    private BaseLoadingMode _currentLoadingMode;
    private Coroutine _longLoadingCheck;
    /// <summary>
    /// ToMatch3 and FromMatch3 get separate Match3LoadingMode instances, so the reference check in
    /// ChangeLoadingMode treats a switch between them as a real change.
    /// </summary>
    private Dictionary<LoadingMode, BaseLoadingMode> _loadingModes = new Dictionary<LoadingMode, BaseLoadingMode>()
    {
        {LoadingMode.Default, new DefaultLoadingMode()},
        {LoadingMode.Resources, new ResourcesLoadingMode()},
        {LoadingMode.Locations, new LocationsLoadingMode()},
        {LoadingMode.ToMatch3, new Match3LoadingMode()},
        {LoadingMode.FromMatch3, new Match3LoadingMode()},
        {LoadingMode.SwitchScene, new SwitchSceneLoadingMode()}
    };


    protected override void OnOpen(params object[] param)
    {
        GeneralSettings generalSettings = ResourceManager.GetGeneralSettings();

        // The version text stays empty unless at least one of DebugMode, CheatMode or QACheatMode
        // is true.
        versionTextElement.text = (!generalSettings.DebugMode && !generalSettings.CheatMode && !generalSettings.QACheatMode) ? string.Empty : GetVersionText();
        
        
        for (int i = 0; i < Hints.Count; i++)
        {
            Hints[i].SetActive(false);
        }
       
        // With no argument, _currentLoadingMode keeps whatever mode it held before, because Close
        // never resets it. param[0] is unboxed as a LoadingMode.
        if (param != null && param.Length > 0)
        {
            LoadingMode mode = (LoadingMode)param[0];
            ChangeLoadingMode(mode);
        }

        // Resets the bar and caption before the updater's first tick.
        progressBar.value = 0;
        UpdateProgresText();
        _supportButton.gameObject.SetActive(false);
    }

    string GetVersionText()
    {
        int majorVer = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
        // Produces text such as "1.4.0 (812) bv=3": the application version, the build number in
        // parentheses, and the major bundle version.
        return $"{Application.version} ({ResourceManager.GetGeneralSettings().GetBuildNumber()}) bv={majorVer}";
    }

    public override void Close()
    {
        HideRandomHintText();
        // Stops the polling so UpdateProgressBar does not run once the dialog is closed.
        progressBarUpdater.StopUpdater();
        base.Close();
    }

    public void ChangeLoadingMode(LoadingMode loadingMode)
    {
        // The indexer throws KeyNotFoundException for any value missing from _loadingModes. All
        // six enum values are mapped.
        BaseLoadingMode newMode = _loadingModes[loadingMode];
        // This is a reference comparison. Asking for the current mode again does nothing, so the
        // timer and the updater keep running untouched.
        if (_currentLoadingMode != newMode)
        {
            // The long-loading timer counts only while in Resources mode.
            if (_longLoadingCheck != null)
            {
                StopCoroutine(_longLoadingCheck);
            }
            // Default and Locations have no case here. Only the mode object changes, and the logo,
            // background and bar keep their previous visibility.
            switch (loadingMode)
            {
                case LoadingMode.Resources: OnResourcesMode(); break;
                case LoadingMode.ToMatch3:
                case LoadingMode.FromMatch3: OnFromMatch3Mode(); break;
                case LoadingMode.SwitchScene: OnSwitchSceneMode(); break;

            }

            _currentLoadingMode = newMode;

            // Stopping before starting leaves only one polling loop, running at the 0.01 interval.
            progressBarUpdater.StopUpdater();
            progressBarUpdater.StartUpdater(UpdateProgressBar, 0.01f);
        }
    }

    private void OnResourcesMode()
    {
        // Moves the open animation to time 1.0, samples that pose and stops playback, so the
        // dialog appears at once instead of animating in.
        foreach (AnimationState state in dialogAnimation)
        {
            if (state.name.Equals(_openAnimationName))
            {
                state.time = 1.0f;
                dialogAnimation.Sample();
                dialogAnimation.Stop();
            }
        }
        // The handle is kept so that a later mode change can stop the timer before it fires.
        _longLoadingCheck = StartCoroutine(CheckForLongLoading());
    }

    private void OnSwitchSceneMode()
    {
        // SwitchScene turns on the bar, its parent and the logo, and hides Fruitsback.
        // OnFromMatch3Mode does the reverse and hides the bar.
        progressBar.transform.parent.gameObject.SetActive(true);
        logoImage.SetActive(true);
        Fruitsback.SetActive(false);
        progressBar.gameObject.SetActive(true);
    }
    
    private void OnFromMatch3Mode()
    {
        logoImage.SetActive(false);
        Fruitsback.SetActive(true);
        progressBar.gameObject.SetActive(false);
    }

    private void ShowRandomHintText()
    {
        // Unity's object truth test treats a missing or destroyed reference as false, so the hint
        // is skipped.
        if (!hintTextBackImage)
        {
            return;
        }

        hintTextBackImage.SetActive(true);
        // Range with int arguments excludes the upper bound, so the index runs from 0 to Length-1.
        // hintTextKeys must not be empty.
        string hintTextKey = hintTextKeys[UnityEngine.Random.Range(0, hintTextKeys.Length)];
        string hintText = Language.Get(hintTextKey, "Predefined");
        hintTextElement.text = hintText;
    }

    private void HideRandomHintText()
    {
        if (hintTextBackImage)
        {
            hintTextBackImage.SetActive(false);
        }
    }

  
    void UpdateProgressBar()
    {
        // Called by the updater on every tick, reading progress from whichever mode is current at
        // that moment.
        progressBar.value = _currentLoadingMode.GetProgressValue();
        UpdateProgresText();
    }

    private void UpdateProgresText()
    {
        loadingTextElement.text = _currentLoadingMode.GetLoadingStartAnimationText();
    }

    IEnumerator CheckForLongLoading()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the 90-second default runs out even
        // while the game is paused.
        yield return new WaitForSecondsRealtime(_loadingCheckTime);

        _supportButton.gameObject.SetActive(true);
        _canvasGroup.interactable = true;
    }

    public void OnSupportBClick()
    {
        // Without a connection the click does nothing, and the button stays visible for another
        // try.
        if (MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
        {
            _supportButton.gameObject.SetActive(false);
            LogManager.Instance.UploadToServer(null);

            // The game settings flag decides between the FAQ and a support email.
            if (ResourceManager.GetGameSettings().activateFAQButton)
            {
                BackOffice.ShowFAQ();
            }
            else
            {
                string mailTo = "support@game-support.example";
                string subject = Language.Get("LoadingScreen.SupportMessage.Subject", "Predefined");
                // Coins and the match-3 level are written into the report body by
                // AppUtils.GetReportIssueText.
                int coins = MonoSingleton<StorageController>.Instance.Progress.Coins;
                int match3Level = MonoSingleton<StorageController>.Instance.Progress.Match3Level;
                string text = AppUtils.GetReportIssueText(coins, match3Level);
                AppUtils.SendEmail(mailTo, subject, text);
            }

            _canvasGroup.interactable = false;
        }
    }
}
