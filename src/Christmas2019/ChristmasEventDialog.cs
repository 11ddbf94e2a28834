using TMPro;
using UnityEngine;

namespace Christmas2019
{
    /// <summary>
    /// The event's dialog: the points collected and the event shop, kept up to date while open, with
    /// the event tutorial the first time; its play button goes to the next match-3 level.
    /// </summary>
    public class ChristmasEventDialog : BaseDialogEventDialog<ChristmasEventItem>
    {
        [SerializeField] private UIChristmasShopContainer _shop;
        [SerializeField] private TMP_Text _pointsText;
        [SerializeField] private string _fueDialog = "ChristmasFUEDialog";

        private bool _shopReady;

        public override void OpenWindow(ChristmasEventItem specialEvent, UISpecialEventParams parameters = null)
        {
            base.OpenWindow(specialEvent, parameters);
            if (!_shopReady)
            {
                _shop.Init();
                _shopReady = true;
            }
            UpdateView();
            _specialEvent.OnModelUpdate += UpdateView;
            // The tutorial shows over the dialog the first time it opens.
            if (!_specialEvent.IsFueCompleted())
            {
                _specialEvent.CompleteFue();
                ManagerLocator.Get<IDialogManager>().Open<GameFUEDialog>(_fueDialog);
            }
        }

        public override void Close()
        {
            base.Close();
            if (_specialEvent != null)
            {
                _specialEvent.OnModelUpdate -= UpdateView;
            }
        }

        public override void OnAcceptButtonClick()
        {
            base.OnAcceptButtonClick();
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
        }

        private void UpdateView()
        {
            _pointsText.text = _specialEvent.GetCollectedPointsFromSave().ToString();
            _shop.UpdateContainer(_specialEvent);
        }
    }
}
