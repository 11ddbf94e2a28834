using UnityEngine;

/// <summary>
/// A day cell of the calendar dialog; tapping it shows the tooltip of its part (none for a plain day).
/// </summary>
public class CalendarCell : MonoBehaviour
{
    public CalendarPart CalendarPart;
}
