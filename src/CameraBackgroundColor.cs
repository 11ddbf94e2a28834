/*
 * Tints this object's camera by a quest's status: the complete color once the named quest reports
 * Complete, and the other color otherwise. The quest is looked up by name in Awake and again in
 * each Update until it is found, so a quest system that appears later is still picked up. Until
 * then, or with no camera, the background is left unchanged.
 */
using Assets.Scripts.Quests;
using UnityEngine;

public class CameraBackgroundColor : MonoBehaviour
{
    private Camera _camera;
    [SerializeField] private Color completeQuestColor;
    [SerializeField] private Color unCompleteQuestColor;
    [SerializeField] private string questName;

    private Quest quest = null;

    private void Awake()
    {
        _camera = GetComponent<Camera>();
        if (!string.IsNullOrEmpty(questName) && QuestSystem.Instance != null)
            quest = QuestSystem.Instance.GetQuestByName(questName);
    }

    bool QuestIsCompleted => quest != null && quest.Status == Quest.State.Complete;

    public void Update()
    {
        if (quest == null && !string.IsNullOrEmpty(questName) && QuestSystem.Instance != null)
            quest = QuestSystem.Instance.GetQuestByName(questName);

        if (_camera == null) return;
        if (quest == null) return;

        _camera.backgroundColor = QuestIsCompleted ? completeQuestColor : unCompleteQuestColor;
    }
}
