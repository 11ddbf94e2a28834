/*
 * Trigger zone that plays DOTween animations while characters are inside. Objects tagged Character
 * are tracked in _characters. Each character's entry restarts the tweens, and the last exit
 * rewinds and pauses them. While a cutscene runs, triggers are ignored if
 * CheckIfActionManagerIsRunning is set. Toggling is also withheld while any listed quest is
 * incomplete.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using DG.Tweening;
using UnityEngine;
using System.Linq;

public class TweenColliderAnimation : MonoBehaviour
{
    [SerializeField] List<string> _bannedQuests;
    [SerializeField] private bool CheckIfActionManagerIsRunning;
    [SerializeField]
    private List<DOTweenAnimation> DoTweens = new List<DOTweenAnimation>();
    
    List<GameObject> _characters = new List<GameObject>();

    void OnTriggerEnter(Collider col)
    {
        if (Assets.Scripts.Cutscene.ActionManager.Instance.IsRunning && CheckIfActionManagerIsRunning) return;
        if (col.CompareTag("Character") && !_characters.Contains(col.gameObject))
        {
            // The character is tracked before the quest check, so membership stays up to date even
            // when toggling is withheld.
            _characters.Add(col.gameObject);
        }
        if (_bannedQuests.Count > 0 && !IsActionAvailable()) return;
        if (col.CompareTag("Character"))
            ToggleTweens(true);
    }

    void OnTriggerExit(Collider col)
    {
        if (Assets.Scripts.Cutscene.ActionManager.Instance.IsRunning && CheckIfActionManagerIsRunning) return;
        if (col.CompareTag("Character") && _characters.Contains(col.gameObject))
        {
            _characters.Remove(col.gameObject);
        }
        // As on enter, the check runs only when banned quests are listed.
        if (_bannedQuests.Count > 0 && !IsActionAvailable()) return;
        if (col.CompareTag("Character") && _characters.Count <= 0)
            ToggleTweens(false);
    }

    bool IsActionAvailable()
    {
        // Without an initialized QuestSystem, the action counts as unavailable. Quests that cannot
        // be found are ignored.
        if (!QuestSystem.HasInstance || !QuestSystem.Instance.IsInitialized) return false;
        for (int i = 0; i < _bannedQuests.Count; i++)
        {
            var quest = QuestSystem.Instance.GetQuestByName(_bannedQuests[i]);
            // For banned quests A and B, with A complete and B active, this returns false at B.
            if (quest != null && quest.Status != Quest.State.Complete) return false;
        }
        return true;
    }

    void ToggleTweens(bool toggle)
    {
        for (int i = 0; i < DoTweens.Count; i++)
        {
            if (toggle)
            {
                DoTweens[i].enabled = true;
                DoTweens[i].DORestart();
            }
            else
            {
                // Restarting before pausing returns each tween to its start before it stops.
                DoTweens[i].DORestart();
                DoTweens[i].DOPause();
            }
        }
    }

    [ContextMenu("Fill")]
    public void Fill()
    {
        DoTweens = GetComponentsInChildren<DOTweenAnimation>(true).ToList();
    }
}
