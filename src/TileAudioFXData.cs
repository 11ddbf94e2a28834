using System;

/// <summary>
/// The sound clip names of a board element.
/// </summary>
[Serializable]
public class TileAudioFXData
{
    public string appear = "Appear";
    public string match = "Match";
    public string crush = "Crush";
    public string click = "Click";

    public string AppearClipName
    {
        get { return appear; }
    }

    public string MatchClipName
    {
        get { return match; }
    }

    public string CrushClipName
    {
        get { return crush; }
    }

    public string ClickClipName
    {
        get { return click; }
    }
}
