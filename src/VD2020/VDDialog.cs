using SpecialEvents.Analytics;
using UnityEngine;

namespace VD2020
{
    /// <summary>
    /// The Valentine's event dialog, with its tutorial the first time. Its start button starts the event (the
    /// analytics hear of it the first time) and sends the player to a match-3 level.
    /// </summary>
    public class VDDialog : BaseDialogEventDialog<VDEventItem>
    {
        public RectTransform startButton;
        [SerializeField] private string _fueDialog = "VDFUEDialog";

        /// <summary>
        /// The tutorial shows over the start button the first time the dialog opens.
        /// </summary>
        public override void OpenWindow(VDEventItem specialEvent, UISpecialEventParams parameters = null)
        {
            base.OpenWindow(specialEvent, parameters);
            if (!_specialEvent.IsFueCompleted())
            {
                _specialEvent.CompleteFue();
                EventManager.Instance.Call<IVDAnalytics>(x => x.OnVDFUE());
                ManagerLocator.Get<IDialogManager>().Open<GameFUEDialog>(_fueDialog);
            }
        }

        /// <summary>
        /// The start button's rectangle, centred on its position.
        /// </summary>
        public Rect GetStartButtonRect()
        {
            Vector3 position = startButton.position;
            Vector2 size = startButton.sizeDelta;
            return new Rect(position.x - size.x / 2f, position.y - size.y / 2f, size.x, size.y);
        }

        public override void OnAcceptButtonClick()
        {
            if (!_specialEvent.IsUserStartEvent())
            {
                _specialEvent.OnUserStartEvent();
                EventManager.Instance.Call<IVDAnalytics>(x => x.OnVDStart());
            }
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
            base.OnAcceptButtonClick();
        }
    }
}
