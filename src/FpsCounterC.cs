using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The frames-per-second readout of the debug UI: counts frames over each half second of real
/// time and shows the rate on its label.
/// </summary>
public class FpsCounterC : MonoBehaviour
{
    public Text label;

    private int _frames;
    private float _time;

    private void Update()
    {
        _frames++;
        _time += Time.unscaledDeltaTime;
        if (_time >= 0.5f)
        {
            if (label != null)
            {
                label.text = Mathf.RoundToInt(_frames / _time).ToString();
            }
            _frames = 0;
            _time = 0f;
        }
    }
}
