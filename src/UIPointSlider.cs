/*
 * Maps integer progress points onto slider values through a list of point-value pairs and animates
 * the slider between two points with DOTween. Start sets the slider maximum to the last pair's
 * value. GetPointValue interpolates between neighbouring pairs, which requires the list to be
 * sorted by Point.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UIPointSlider : MonoBehaviour
{
    [SerializeField]
    private List<PointSliderData> _points;

    private Slider _slider;

    public Slider Slider
    {
        get
        {
            if (_slider == null)
            {
                _slider = GetComponent<Slider>();
            }
            return _slider;
        }
    }

    public void UpdateSlider(int startValue, int endValue, float duration, Ease ease = Ease.Linear)
    {
        float startSliderValue = GetPointValue(startValue);
        float endSliderValue = GetPointValue(endValue);
        // The slider jumps to the start value before the tween, so each call animates from
        // startValue rather than from where the bar was.
        Slider.value = startSliderValue;

        DOTween.To(() => { return Slider.value; }, x => Slider.value = x, endSliderValue, duration).SetEase(ease);
    }

    private void Start()
    {
        if (_points.Count > 0)
        {
            Slider.maxValue = _points[_points.Count - 1].Value;
        }
    }

    private float GetPointValue(int point)
    {
        int startIndex = 0;
        float resultValue = 0;
        int i;
        PointSliderData currentPoint;
        for (i = 0; i < _points.Count; i++)
        {
            currentPoint = _points[i];
            if (currentPoint.Point >= point)
            {
                startIndex = Mathf.Clamp(i, 0, i);
                break;
            }
        }
        // Input above every point gives the last value, a full bar; input at or below the first
        // point gives 0.
        if (i == _points.Count && i > 0)
        {
            return _points[i - 1].Value;
        }
        if (startIndex == 0)
        {
            return startIndex;
        }
        PointSliderData prevPoint = _points[startIndex - 1];
        PointSliderData nextPoint = _points[startIndex];

        int diffX = nextPoint.Point - prevPoint.Point;
        float diffVal = nextPoint.Value - prevPoint.Value;
        // This is linear interpolation: for pairs (10, 0.5) and (30, 1) and point 20, diffX is 20
        // and diffVal is 0.5, giving 0.5 + 0.5 / 20 * 10 = 0.75. diffVal is a float, so the
        // division is not integer division.
        resultValue = prevPoint.Value + diffVal / diffX * (point - prevPoint.Point);
        return resultValue;
    }
}
