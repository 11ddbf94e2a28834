/*
 * Needs at least one open parameter; its ToString becomes the displayed text.
 */
using UnityEngine;

public class LocationUnavailableInfoDialog : BaseDialog
{
    public TMPro.TMP_Text textElement;
    protected override void OnOpen(params object[] param)
    {
        textElement.text = param[0].ToString();
    }
}
