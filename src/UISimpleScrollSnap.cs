/*
 * Scrolls a horizontal ScrollRect so that a chosen active child sits at a computed snap position.
 * Active children are cached in a dictionary keyed by their order among active siblings. SnapTo
 * refreshes that cache and finds the target's index. At the end of the frame, it tweens the
 * content to a position derived from that index and the spacing of the first two children.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UISimpleScrollSnap : MonoBehaviour
{
    [SerializeField]
    private ScrollRect _scroll;
    [SerializeField]
    [Header("Test")]
    private int _elementToSnap;
    [SerializeField]
    private float _duration = 1f;

    private Dictionary<int, RectTransform> _childs = new Dictionary<int, RectTransform>();

    public Dictionary<int, RectTransform> Childs
    {
        get
        {
            // The cache is rebuilt only while it is empty, so calls other than
            // SnapTo(RectTransform) see the active set from the last refresh.
            if (_childs.Count == 0)
            {
                UpdateChilds();
            }
            return _childs;
        }
    }

    private void UpdateChilds()
    {
        _childs = GetActiveChilds();
    }

    private Vector2 ZeroPosition
    {
        get
        {
            if (Childs.Count > 0)
            {
                float viewHW = _scroll.viewport.Width();
                float contentHW = _scroll.content.Width();
                // This is half the extra content width: content 1000 wide in a viewport 400 wide
                // gives x = 300. The y value keeps the content's current position.
                float delta = (contentHW - viewHW) / 2;
                return new Vector2(delta, _scroll.content.anchoredPosition.y);
            }

            return Vector2.zero;
        }
    }

    private float GetStep()
    {
        float result = 0f;
        if (Childs.Count > 1)
        {
            Vector2 d1Pos = Childs[1].anchoredPosition;
            result = d1Pos.x - Childs[0].anchoredPosition.x;
        }
        return result;
    }

    public Dictionary<int, RectTransform> GetActiveChilds()
    {
        Dictionary<int, RectTransform> result = new Dictionary<int, RectTransform>();
        int index = 0;
        for (int i = 0; i < _scroll.content.childCount; i++)
        {
            var child = _scroll.content.GetChild(i) as RectTransform;
            if (child.gameObject.activeSelf)
            {
                result.Add(index, child);
                index++;
            }
        }
        return result;
    }

    private int GetChild(RectTransform target)
    {
        int result = 0;
        if(Childs != null && Childs.Count > 0)
        {
            // Children are matched by anchoredPosition; when nothing matches, the default pair
            // gives index 0.
            result = Childs.FirstOrDefault(x => x.Value.anchoredPosition == target.anchoredPosition).Key;
        }

        return result;
    }

    public void SnapTo(RectTransform target)
    {
        UpdateChilds();
        int index = GetChild(target);
        SnapTo(index);
    }

    private void SnapTo(int index)
    {
        StartCoroutine(SnapRoutine(index));
    }

    private IEnumerator SnapRoutine(int index)
    {
        // Waiting for the end of the frame lets layout place the children before their positions
        // are read.
        yield return new WaitForEndOfFrame();

        float step = GetStep();
        // Children are taken as evenly spaced: step 200 and index 2 give delta x -400, so with
        // ZeroPosition x of 300 the target x is -100.
        Vector2 delta = new Vector2(-1 *(step * index), 0);
        Vector2 to = ZeroPosition + delta;
        DOTween.To(() => _scroll.content.anchoredPosition, x => _scroll.content.anchoredPosition = x, to, _duration);
    }

    public void ResetScroll(float duration = 0f)
    {
        DOTween.To(() => _scroll.horizontalNormalizedPosition, 
                   x => _scroll.horizontalNormalizedPosition = x, 
                   0, 
                   duration);
    }

    [ContextMenu("SnapTo")]
    public void SnapToContexMenu()
    {
        SnapTo(Childs[_elementToSnap]);
    }
}
