/*
 * Info dialog that explains why a collection item is locked and offers where to go next. OnOpen
 * reads the reason, the category and the element id. SetBehaviour then fills the title and two
 * text lines from the Collections sheet and wires the buttons for that reason. Each button handler
 * closes this dialog, then opens either the wardrobe at the same category and element or the
 * journal. Close removes all button listeners, so every opening wires them afresh.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace Collections
{
    public class CollectionItemInfoDialog : BaseDialog
    {
        #region unity fields

        [SerializeField] private TMP_Text _titleText;
        [SerializeField] private TMP_Text _infoTextTop;
        [SerializeField] private TMP_Text _infoTextBot;

        [SerializeField] private Button _okButton;
        [SerializeField] private Button _cancelButton;

        [SerializeField] private GameObject _imagesContainer;
        [SerializeField] private GameObject _journalIcon;

        #endregion

        #region private variables

        private readonly string SHEET_TITLE = "Collections";
        private readonly string INFO_TITLE_KEY = "Locked.Element.Title.Info";
        private readonly string CHEST_CONDITION_BODY_KEY = "Locked.Element.ByChest";
        private readonly string CHEST_CONDITION_BODY_INFO_KEY = "Locked.Element.ByChest.Information";
        private readonly string PASS_QUESTS_TITLE_KEY = "Locked.Element.Title.Quests";
        private readonly string PASS_QUESTS_BODY_KEY = "Locked.Element.Body.Quests";
        private readonly string PASS_QUESTS_REDIRECT_TO_JOURNAL_KEY = "Locked.Element.RedirectToJournal.Text";
        
        /// <summary>
        /// Kept from OnOpen for OpenWardrobe, which reads them after Close has already run.
        /// </summary>
        private string _category;
        private string _elementId;

        private System.Action _onAcceptClickHandler;
        private System.Action _onDeclineClickHandler;

        #endregion

        #region unity methods
        
        protected override void OnOpen(params object[] param)
        {
            // param must hold at least three items: a LockedReason, then the category and the
            // element id, both converted with ToString.
            if (param != null)
            {
                LockedReason reason = (LockedReason) param[0];
                _category = param[1].ToString();
                _elementId = param[2].ToString();
                SetBehaviour(reason);
            }
        }

        public override void Close()
        {
            // Listeners are added on every open, so removing them here keeps handlers from piling
            // up across openings.
            _okButton.onClick.RemoveAllListeners();
            _cancelButton.onClick.RemoveAllListeners();
            base.Close();
        }

        #endregion

        #region private methods

        private void SetBehaviour(LockedReason lockedReason)
        {
            // Any other reason leaves the texts and buttons untouched.
            switch (lockedReason)
            {
                case LockedReason.ChestCondition:
                    ChestConditionHandler();
                    break;
                case LockedReason.IncompleteQuests:
                    QuestsConditionHandler();
                    break;
            }
        }

        private void ChestConditionHandler()
        {
            _titleText.text = Language.Get(INFO_TITLE_KEY, SHEET_TITLE);
            _infoTextTop.text = Language.Get(CHEST_CONDITION_BODY_KEY, SHEET_TITLE);
            _infoTextBot.text = Language.Get(CHEST_CONDITION_BODY_INFO_KEY, SHEET_TITLE);
            _journalIcon.SetActive(false);
            _imagesContainer.SetActive(true);
            // For a chest condition, only the OK button is shown, and it leads to the wardrobe.
            _okButton.onClick.AddListener(OpenWardrobe);
            _cancelButton.gameObject.SetActive(false);
        }

        private void QuestsConditionHandler()
        {
            _titleText.text = Language.Get(PASS_QUESTS_TITLE_KEY, SHEET_TITLE);
            _infoTextTop.text = Language.Get(PASS_QUESTS_BODY_KEY, SHEET_TITLE);
            _infoTextBot.text = Language.Get(PASS_QUESTS_REDIRECT_TO_JOURNAL_KEY, SHEET_TITLE);
            _journalIcon.SetActive(true);
            _imagesContainer.SetActive(false);
            // OK leads to the journal, while the cancel button, shown here, leads to the wardrobe
            // instead.
            _okButton.onClick.AddListener(OpenJournal);
            _cancelButton.onClick.AddListener(OpenWardrobe);
            _cancelButton.gameObject.SetActive(true);
        }
        
        private void OpenWardrobe()
        {
            Close();
            // The wardrobe dialog receives null, followed by the category and element id, as its
            // open parameters.
            ManagerLocator
                .Get<IDialogManager>()
                .Open<WardrobeDialog>("WardrobeDialog", null, _category, _elementId);
        }
        
        private void OpenCalendar()
        {
            Close();
            ManagerLocator
                .Get<IDialogManager>()
                .Open<CalendarDialog>("CalendarDialog");
        }

        private void OpenJournal()
        {
            Close();
            // Any open wardrobe dialog is closed first, and then the journal is opened.
            ManagerLocator
                .Get<IDialogManager>()
                .Close<WardrobeDialog>();
            ManagerLocator
                .Get<IDialogManager>()
                .Open<JournalDialog>("JournalDialog");
        }

        #endregion
    }
}
