/// <summary>
/// What a loading screen shows in one mode: the progress (0..1) and the text. The progress is the scene module's
/// unless the mode says otherwise.
/// </summary>
public abstract class BaseLoadingMode
{
    /// <summary>The key of the text in the Predefined language table.</summary>
    protected abstract string TextKey { get; }

    public virtual float GetProgressValue()
    {
        return GameManager.SceneModule != null ? GameManager.SceneModule.LoadingProgress : 0f;
    }

    public string GetLoadingStartAnimationText()
    {
        return Language.Get(TextKey, "Predefined");
    }
}
