/*
 * Shows the Christmas event start dialog, whose text and accept action depend on two event
 * conditions: a match-3 level condition and a quest-completion condition. When the dialog opens,
 * it fetches both condition nodes from the event and updates them. It then caches their states and
 * whether the player's stars reach the configured price, and picks one of four overview text
 * variants. The accept button reads the same cached flags, so it acts on the state from the last
 * open rather than checking again. When both conditions hold, it starts the event and opens its
 * popup; otherwise it routes to the journal or to the match-3 start window.
 */
using Assets.Scripts.Cutscene;

namespace Christmas2019
{
    using TMPro;
    using UnityEngine;

    public class ChristmasStartDialog : BaseDialogEventDialog<ChristmasEventItem>
    {
        /// <summary>
        /// Number of stars the player must hold for the both-unmet case to go to the journal
        /// instead of a match-3 level; the check uses &gt;=, so an equal count qualifies.
        /// </summary>
        [SerializeField] int _conditonQuestPrice = 1;
        [SerializeField] TextMeshProUGUI _overviewText;
        /// <summary>
        /// Localization keys read by index: 0 both met, 1 both unmet (formatted with levels left
        /// then quests left), 2 only quests met (levels left), 3 only levels met (quests left);
        /// each case indexes its own entry.
        /// </summary>
        [SerializeField] string[] _overviewTextVariants;

        private bool _m3CondStatus;
        private bool _questCondStatus;
        private bool _enoughKeysStatus;

        private Match3LevelConditionNode _m3Cond;
        private CompleteQuestConditionNode _questCond;

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);

            // RefreshData must run before RefreshUI, since GetOverviewText reads the condition
            // nodes and flags it sets.
            RefreshData();
            RefreshUI();
        }

        private void RefreshData()
        {
            _m3Cond = _specialEvent.GetCondition<Match3LevelConditionNode>();
            _questCond = _specialEvent.GetCondition<CompleteQuestConditionNode>();

            // Nodes are updated before their state is read, so the cached flags reflect current
            // progress.
            _m3Cond.Update();
            _questCond.Update();

            _m3CondStatus = _m3Cond.GetState();
            _questCondStatus = _questCond.GetState();

            // E.g. with a price of 1, a player with 0 stars gets false and is sent to a match-3
            // level on accept.
            _enoughKeysStatus = GameController.Instance.GetStars() >= _conditonQuestPrice;         
        }

        private void RefreshUI()
        {
            _overviewText.text = GetOverviewText();
        }

        private string GetOverviewText()
        {
            string overview = string.Empty;

            int m3LevelsLeft = _m3Cond.LeftToPassCondition();
            int questsLeft = _questCond.LeftToPassCondition();

            // The four checks cover every combination of the two flags, so exactly one of them
            // assigns overview and the empty initial value is always replaced.
            if (_m3CondStatus && _questCondStatus)
            {
                overview = Language.Get(_overviewTextVariants[0], "Events");
            }

            if (!_m3CondStatus && !_questCondStatus)
            {
                overview = string.Format(Language.Get(_overviewTextVariants[1], "Events"), m3LevelsLeft, questsLeft);
            }

            if (!_m3CondStatus && _questCondStatus)
            {
                overview = string.Format(Language.Get(_overviewTextVariants[2], "Events"), m3LevelsLeft);
            }

            if (_m3CondStatus && !_questCondStatus)
            {
                overview = string.Format(Language.Get(_overviewTextVariants[3], "Events"), questsLeft);
            }

            return overview;
        }

        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                if (_m3CondStatus && _questCondStatus)
                {
                    // Starts the event before opening its popup.
                    _specialEvent.OnUserStartEvent();
                    OpenEventDialog();
                }
                else if (!_m3CondStatus && !_questCondStatus)
                {
                    // With neither condition met, the star count decides between the journal and a
                    // match-3 level.
                    if (_enoughKeysStatus)
                    {
                        OpenJournal();
                    }
                    else
                    {
                        OpenMatch3LevelDialog();
                    }
                }
                else if (!_m3CondStatus && _questCondStatus)
                {
                    OpenMatch3LevelDialog();
                }
                else if (_m3CondStatus && !_questCondStatus)
                {
                    OpenJournal();
                }

                // Base accept handling runs after the routing, whichever branch was taken.
                base.OnAcceptButtonClick();
            }
        }

        public override void Close()
        {
            // Closing an already closed dialog does not reach the base Close.
            if (IsOpened)
            {
                base.Close();
            }
        }
    
        private void OpenJournal()
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("JournalDialog", null);
        }

        private void OpenMatch3LevelDialog()
        {
            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
        }

        private void OpenEventDialog()
        {
            // Opens the dialog named by the event's popupName and passes the event item as the
            // open parameter.
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.popupName, null, _specialEvent);
        }
    }
}
