/*
 * Moves a slider's handle to one of three fixed x positions and keeps the handle's y:
 * _startPosition at or below the minimum, _endPosition at or above the maximum, and
 * _defaultPosition in between. Awake subscribes to value changes and applies the current value at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UISliderHandlePositionFix : MonoBehaviour
{
    private Slider _slider;
    [SerializeField]
    private float _startPosition;
    [SerializeField]
    private float _defaultPosition;
    [SerializeField]
    private float _endPosition;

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

    private void Awake ()
    {
        Slider.onValueChanged.AddListener(UpdateHandle);
        UpdateHandle(Slider.value);
    }

    public void UpdateHandle(float currValue)
    {
        if (currValue <= Slider.minValue)
        {
            Slider.handleRect.anchoredPosition = new Vector3(_startPosition, Slider.handleRect.anchoredPosition.y, 0f);
            return;
        }
        else if (currValue >= Slider.maxValue)
        {
            Slider.handleRect.anchoredPosition = new Vector3(_endPosition, Slider.handleRect.anchoredPosition.y, 0f);
            return;
        }
        Slider.handleRect.anchoredPosition = new Vector3(_defaultPosition, Slider.handleRect.anchoredPosition.y, 0f);
    }

    private void OnDestroy()
    {
        // RemoveAllListeners clears every listener added from script to this event, including any
        // that were not added here.
        Slider.onValueChanged.RemoveAllListeners();
    }
}
