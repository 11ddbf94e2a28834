/*
 * Tutorial step that frames the VD dialog's start button and, when used, closes the tutorial
 * window and accepts the dialog.
 */
using UnityEngine;

namespace VD2020
{
    public class VDFUEStartGame : UIRichFUEObject
    {
        public FUERectangleMask startButton;

        private VDDialog _vdDialog;
        
        public override void SwitchStage(int stageIndex)
        {
            base.SwitchStage(stageIndex);
            switch (stageIndex)
            {
                case 0:
                    _vdDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<VDDialog>(nameof(VDDialog));
                    startButton.rectangleRect = _vdDialog.GetStartButtonRect();
                    break;
            }
        }

        /// <summary>
        /// Needs stage 0 to have run first, since only that stage sets _vdDialog.
        /// </summary>
        public void StartGame()
        {
            _fueWindow.Close();
            _vdDialog.OnAcceptButtonClick();
        }
    }
}
