using TMPro;
using UnityEngine.UI;

/// <summary>
/// The screen shown while a scene or the way back from match-3 loads; its mode gives the progress and the text.
/// </summary>
public class UISceneLoadingScreen : UIBaseWindow
{
    public enum LoadingMode
    {
        SwitchScene,
        FromMatch3
    }

    public Slider progressBar;
    public TMP_Text loadingText;

    private BaseLoadingMode _loadingMode = new SwitchSceneLoadingMode();

    public void ChangeLoadingMode(LoadingMode mode)
    {
        _loadingMode = mode == LoadingMode.FromMatch3 ? (BaseLoadingMode)new Match3LoadingMode() : new SwitchSceneLoadingMode();
    }

    private void Update()
    {
        progressBar.value = _loadingMode.GetProgressValue();
        loadingText.text = _loadingMode.GetLoadingStartAnimationText();
    }
}
