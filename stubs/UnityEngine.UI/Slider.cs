// Stand-in for UnityEngine.UI.Slider: a value kept between minValue and maxValue (0..1 unless set).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float m_Value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
