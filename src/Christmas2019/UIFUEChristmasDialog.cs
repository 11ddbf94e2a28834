/*
 * A first-use tutorial step for the Christmas dialog that moves the tutorial's circle mask across
 * three anchors on that dialog. On open, it finds the dialog by the configured id and then the
 * dialog's root helper. If either is missing, it closes the tutorial window before the base open
 * runs. Stage 0 keeps the mask following currencyRoot through an update action, stage 1 stops that
 * action and places the mask on shopPanelRoot, and stage 2 places it on playBRoot and reports the
 * tutorial to analytics.
 */
namespace Christmas2019
{
    using UnityEngine;

    public sealed class UIFUEChristmasDialog : UIRichFUEObject
    {
        [SerializeField]
        private string _dialogId;

        private UIFUEChristmasDialogRootHelper _rootHelper;

        public override void OnOpen(GameFUEDialog fueWindow)
        {
            var dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>(_dialogId);
            if(dialog != null)
            {
                _rootHelper = dialog.GetComponent<UIFUEChristmasDialogRootHelper>();
            }

            if(_rootHelper == null)
            {
                fueWindow.Close();
                return;
            }

            base.OnOpen(fueWindow);
        }

        public override void SwitchStage(int stageIndex)
        {
            base.SwitchStage(stageIndex);

            switch(stageIndex)
            {
                case 0:
                    OnSwitchStage0();
                break;
                case 1:
                    OnSwitchStage1();
                break;
                case 2:
                    OnSwitchStage2();
                break;
            }
        }

        private void OnSwitchStage0()
        {
            var stage = GetcurrentStage();
            // Registered as an update action rather than set once, so the mask keeps following the
            // anchor until stage 1 breaks the action.
            SetUpdateAction(() => { stage.circleMask.transform.position = _rootHelper.currencyRoot.position; }, true);
        }
        
        private void OnSwitchStage1()
        {
            BreakUpdateAction();
            var stage = GetcurrentStage();
            stage.circleMask.transform.position = _rootHelper.shopPanelRoot.position;
        }

        private void OnSwitchStage2()
        {
            var stage = GetcurrentStage();
            stage.circleMask.transform.position = _rootHelper.playBRoot.position;
            
            EventManager.Instance.Call<Christmas2019.Analytics.IChristmasAnalytics>(x => x.OnChristmasFUE());
        }
    }
}
