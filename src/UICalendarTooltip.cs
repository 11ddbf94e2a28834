/*
 * Shows a tooltip next to a clicked calendar cell. Show activates the tooltip, moves it to the
 * cell and fills in the cell's localized description, and Hide deactivates it. The RectTransform
 * is looked up once and cached.
 */
using TMPro;
using UnityEngine;

public class UICalendarTooltip : MonoBehaviour
{
    [SerializeField]
    private RectTransform _center;
    [SerializeField]
    private TMP_Text _tooltipText;
    [SerializeField]
    private Vector2 _tooltipOffset;

    private RectTransform _rect;

    public RectTransform RectTransform
    {
        get
        {
            if (_rect == null)
            {
                _rect = GetComponent<RectTransform>();
            }
            return _rect;
        }
    }
    
    public void Show(CalendarCell cell)
    {
        // A cell without a RectTransform leaves the tooltip as it was, hidden or shown.
        RectTransform clickedRect = cell.GetComponent<RectTransform>();
        if (clickedRect != null)
        {
            gameObject.SetActive(true);
            SetPosition(clickedRect);
            SetText(cell.CalendarPart);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void SetPosition(RectTransform clickedRect)
    {
        // The cell's world position is turned into _center's local space, and the offset is added
        // there.
        Vector3 pos = _center.transform.InverseTransformPoint(clickedRect.position);
        RectTransform.localPosition = new Vector2(pos.x,pos.y) + _tooltipOffset;
    }

    private void SetText(CalendarPart part)
    {
        // A null part keeps the previous text and its active state.
        if (part != null)
        {
            _tooltipText.gameObject.SetActive(true);
            _tooltipText.text = Language.Get(part.DescriptionLocalizationKey, part.DescriptionLocalizationSheet);
        }
    }
    
}
