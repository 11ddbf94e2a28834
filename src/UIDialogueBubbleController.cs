/*
 * Keeps a pool of dialogue bubble objects and assigns them to characters. Awake fills the pool
 * with _startSize inactive bubbles. Show reuses the bubble already attached to a character or
 * takes a free one, and the hide and toggle calls work across the whole pool. A bubble is free
 * when it has no attached character and its object is inactive.
 */
using System.Collections.Generic;
using System.Linq;
using CharacterSystem;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogueBubbleController : MonoBehaviour
{
    [SerializeField]
    private int _startSize;
    [SerializeField]
    private bool _isAllowedToGrow;

    [SerializeField]
    private Transform _bubbleParent;
    [SerializeField]
    private GameObject _bubblePrefab;
    [SerializeField]
    private RectTransform _bubbleLimits;

    private RectTransform _centerRectTransform;
    /// <summary>
    /// Only AddNewBubble adds to this list, and nothing here removes from it.
    /// </summary>
    private List<UIDialogueBubble> _bubbleList;

    public void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        _centerRectTransform = GetComponent<RectTransform>();
        CreateBubblePool();
    }

    private void CreateBubblePool()
    {
        _bubbleList = new List<UIDialogueBubble>();

        for (int i = 0; i < _startSize; i++)
        {
            AddNewBubble();
        }
    }

    private UIDialogueBubble AddNewBubble()
    {
        // Each new bubble gets the limits and this controller's RectTransform, which Initialize
        // assigns before the pool is built. It is placed under _bubbleParent at zero position and
        // unit scale, and starts inactive so it counts as free.
        UIDialogueBubble uiDialogueBubble = Instantiate(_bubblePrefab).GetComponent<UIDialogueBubble>();
        uiDialogueBubble.bordersRectTransform = _bubbleLimits;
        uiDialogueBubble.parentRectTransform = _centerRectTransform;
        uiDialogueBubble.transform.SetParent(_bubbleParent);
        uiDialogueBubble.transform.localPosition = Vector3.zero;
        uiDialogueBubble.transform.localScale = Vector3.one;
        uiDialogueBubble.gameObject.SetActive(false);
        _bubbleList.Add(uiDialogueBubble);
        return uiDialogueBubble;
    }

    private UIDialogueBubble GetAttachedBubble(BaseCharacter character)
    {
        return _bubbleList.FirstOrDefault(x => x.AttachedCharacter == character);
    }

    private UIDialogueBubble GetNonAttachedBubble()
    {
        UIDialogueBubble uiDialogueBubble = _bubbleList.FirstOrDefault(x => x.AttachedCharacter == null && !x.gameObject.activeSelf);

        // Only a growing pool adds a bubble when none are free; otherwise this returns null and
        // Show shows nothing.
        if (_isAllowedToGrow && uiDialogueBubble == null)
        {
            return AddNewBubble();
        }

        return uiDialogueBubble;
    }
    
    public void Show(BaseCharacter baseCharacterController, string text, int priority, BubblePlacement bubblePlacement)
    {
        // A character that already shows a bubble gets its text updated in that same bubble, so
        // one character never holds two; the last argument is false here and true for a newly
        // taken bubble.
        UIDialogueBubble uiDialogueBubble = GetAttachedBubble(baseCharacterController);
        if (uiDialogueBubble)
        {
            uiDialogueBubble.Show(baseCharacterController, text, priority, bubblePlacement, false);
        }
        else
        {
            uiDialogueBubble = GetNonAttachedBubble();
            if (uiDialogueBubble == null)
            {
                return;
            }
            uiDialogueBubble.Show(baseCharacterController, text, priority, bubblePlacement, true);
            // Moving a newly taken bubble to the last sibling draws it above the other bubbles
            // under the same parent.
            uiDialogueBubble.transform.SetAsLastSibling();
        }
    }

    public void HideAllBubbles(bool immediatly = true)
    {
        for (int i = 0; i < _bubbleList.Count; i++)
        {
            _bubbleList[i].Hide(immediatly);
        }
    }

    public void HideBubble(BaseCharacter character)
    {
        UIDialogueBubble uiDialogueBubble = GetAttachedBubble(character);
        if (uiDialogueBubble != null)
        {
            // This always hides with false, unlike HideAllBubbles, which takes the flag from its
            // caller.
            uiDialogueBubble.Hide(false);
        }
    }

    public void ToggleBubblesElementTransform(bool active)
    {
        for (int i = 0; i < _bubbleList.Count; i++)
        {
            _bubbleList[i].elementRectTransform.gameObject.SetActive(active);
        }
    }
}
