/*
 * Dialog offering the journal or a plain close. It caches the main UI window on open and shows the
 * HUD again on close when no other dialogs remain open.
 */
using UnityEngine;

public class WardrobeIsClosedInfoDialog : BaseDialog
{
    private UIGameWindow _gameUI;
    
    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        // Set only here, so OpenJournal and Close rely on OnOpen having run first.
        _gameUI = MonoSingleton<UIMainController>.Instance.MainUIDialog;
    }
    
    public void OpenJournal()
    {
        _gameUI.HideHUD();
        _gameUI.OpenJournal();
        Close();
    }
    
    public void OpenBank()
    {
        Close();
    }
    
    public override void Close()
    {
        base.Close();
        if (!ManagerLocator.Get<IDialogManager>().HasOpenedDialogs())
        {
            _gameUI.ShowHUD();
        }
    }
}
