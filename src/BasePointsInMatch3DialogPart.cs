using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// An event's points panel on the match-3 screen: it shows the level's points; a collected item flies
/// into it, and its points count once it arrives.
/// </summary>
public class BasePointsInMatch3DialogPart : BaseDialog
{
    public TextMeshProUGUI pointsText;
    public float flyTime = 0.5f;

    private int _points;

    public void SetTPointsCount(int points)
    {
        _points = points;
        pointsText.text = points.ToString();
    }

    public void PlayChipAnim(GameObject chip, int points)
    {
        chip.transform.DOMove(pointsText.transform.position, flyTime).OnComplete(() =>
        {
            Destroy(chip);
            SetTPointsCount(_points + points);
        });
    }
}
