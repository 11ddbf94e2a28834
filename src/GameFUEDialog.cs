/// <summary>
/// A tutorial window: its content (a UIRichFUEObject among its children) opens with it, and each
/// tap moves the content to its next stage.
/// </summary>
public class GameFUEDialog : BaseDialog
{
    private UIRichFUEObject _content;

    protected override void OnOpen(params object[] param)
    {
        _content = GetComponentInChildren<UIRichFUEObject>();
        _content.OnOpen(this);
    }

    public void OnScreenClick()
    {
        _content.NextStage();
    }
}
