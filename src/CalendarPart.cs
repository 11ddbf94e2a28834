using System;

/// <summary>
/// A part of the calendar (a day's event or reward), described by a localized text.
/// </summary>
[Serializable]
public class CalendarPart
{
    public string DescriptionLocalizationKey;
    public string DescriptionLocalizationSheet;
}
